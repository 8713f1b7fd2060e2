/*
 * Applies a train's color scheme to its exterior material and keeps saved schemes (slots) as JSON
 * in PlayerPrefsHelper, under trainName plus "_ColorSlot_" plus the slot number. A TrainMaterial
 * picks a mask entry by index and two colors, and ChangeColor passes them to shader properties. On
 * the first enable for a train name, the inspector's slots are written as defaults. On every
 * enable, four slots are loaded and the one chosen in Stats is shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrainColor : MonoBehaviour
{

    #region Variables
    /// <summary>
    /// maskNum indexes masks; baseColor and lineColor go to the shader's two color properties.
    /// </summary>
    [System.Serializable]
    public class TrainMaterial
    {
        public int maskNum;
        public Color baseColor;
        public Color lineColor;
    }

    [System.Serializable]
    public class MaskLine
    {
        public Texture texture;
        public Texture mask;
        public Sprite notColoredSlotImage;
        /// <summary>
        /// When false, the editor shows notColoredSlotImage for the slot and turns on its locked
        /// overlay.
        /// </summary>
        public bool colored = true;
    }

    [SerializeField] Material ExteriorMaterial;
    public MaskLine[] masks;
    public TrainMaterial defaultMaterial;
    public List<TrainMaterial> savedSlots = new List<TrainMaterial>();
    public string trainName = "test";
    #endregion

    #region Properties        
    private bool defultSaved
    {
        get {
            return PlayerPrefsHelper.GetBool(trainName + "ColorDefaultSaved", false);
        }
        set{
            PlayerPrefsHelper.SetBool(trainName + "ColorDefaultSaved", value);
        }
    }

    private void OnEnable()
    {
        // Runs once per trainName, so later enables don't overwrite the player's stored slots with
        // the inspector values.
        if (!defultSaved)
        {
            for (int i = 0; i < savedSlots.Count; i++)
            {
                Save(i);
            }
            defultSaved = true;
        }
        // Loads four slots no matter how many the inspector listed; any slot missing from storage
        // falls back to defaultMaterial.
        LoadSlots(4);
        // The slot number stored in Stats must be below 4.
        ChangeColor(savedSlots[Stats.GetColorTrain(trainName)]);
        EventAgregator.Invoke("ColoredActive");
    }

    private void OnDisable()
    {
        EventAgregator.Invoke("NoneColored");
    }



    private void OnValidate()
    {
        // Outside play mode, editing inspector values previews defaultMaterial on the material.
        if (!Application.isPlaying)
        {
            ChangeColor(defaultMaterial);
        }
    }


    #endregion

    #region public void
    public void ChangeColor(TrainMaterial material)
    {
        ExteriorMaterial.SetColor("_C1", material.baseColor);
        ExteriorMaterial.SetColor("_C2", material.lineColor);
        // maskNum must be a valid index into masks.
        ExteriorMaterial.SetTexture("_MainTex", masks[material.maskNum].texture);
        ExteriorMaterial.SetTexture("_Mask", masks[material.maskNum].mask);
    }

    public void LoadSlots(int slotsCount)
    {
        savedSlots.Clear();
        for (int i = 0; i < slotsCount; i++)
        {
            string json = PlayerPrefsHelper.GetString(trainName + "_ColorSlot_" + i, JsonUtility.ToJson(defaultMaterial));
            // Each slot is a new object filled from JSON, so no slot shares an instance with
            // defaultMaterial.
            savedSlots.Add(new TrainMaterial());
            JsonUtility.FromJsonOverwrite(json,savedSlots[i]);
        }
    }

    public void Save(int slot)
    {
        // Save only writes to storage; callers change savedSlots[slot] first.
        string data = JsonUtility.ToJson(savedSlots[slot]);
        PlayerPrefsHelper.SetString(trainName + "_ColorSlot_" + slot, data);
    }

    public void SaveAll()
    {
        for (int i = 0; i < savedSlots.Count; i++)
        {
            string data = JsonUtility.ToJson(savedSlots[i]);
            PlayerPrefsHelper.SetString(trainName + "_ColorSlot_" + i, data);
        }
    }
    #endregion

}
