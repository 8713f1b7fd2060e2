/*
 * Maps game actions to keys for a default and an alternative layout and saves them as JSON through
 * PlayerPrefsHelper under one key. KeySettingsDictionary stores the pairs as two index-aligned
 * lists. KeyboardSettings holds one static pair of these lists, which its static constructor fills
 * once, from saved JSON or from built-in defaults. GetKey reads a binding. SetKeyCodes rebinds an
 * action, first setting to None any other action that holds that key, then saves both layouts.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class KeySettingsDictionary
{
    /// <summary>
    /// Unity's JsonUtility does not serialize dictionaries, so the pairs live in two lists that Add
    /// keeps aligned: entry i of m_KeyTypes goes with entry i of m_KeyCodes.
    /// </summary>
    [SerializeField]
    private List<KeyType> m_KeyTypes;

    [SerializeField]
    private List<KeyCode> m_KeyCodes;

    public KeySettingsDictionary()
    {
        m_KeyTypes = new List<KeyType>();
        m_KeyCodes = new List<KeyCode>();
    }

    public void Add(KeyType keyType, KeyCode keyCode)
    {
        m_KeyTypes.Add(keyType);
        m_KeyCodes.Add(keyCode);
    }

    public bool Contains(KeyCode keyCode)
    {
        return m_KeyCodes.Contains(keyCode);
    }

    /// <summary>
    /// This is a reverse lookup that finds the action bound to a key. A key that is not present
    /// gives index -1, and the list access then throws ArgumentOutOfRangeException.
    /// </summary>
    public KeyType IndexOf(KeyCode keyCode)
    {
        return m_KeyTypes[m_KeyCodes.IndexOf(keyCode)];
    }

    public KeyCode this[KeyType keyType]
    {
        // Reading throws for an action never added to this list; setting one adds it.
        get { return m_KeyCodes[m_KeyTypes.IndexOf(keyType)]; }
        set { if (m_KeyTypes.Contains(keyType)) m_KeyCodes[m_KeyTypes.IndexOf(keyType)] = value; else Add(keyType, value); }
    }
}

public class KeyboardSettings
{
    [System.Serializable]
    private class KeyCodes
    {
        public KeySettingsDictionary KeyCodesDefault;
        public KeySettingsDictionary KeyCodesAlternative;

        public KeyCodes()
        {
            KeyCodesDefault = new KeySettingsDictionary();
            KeyCodesAlternative = new KeySettingsDictionary();
        }
    }

    /// <summary>
    /// Shared by all callers; the static constructor sets it before any static member runs.
    /// </summary>
    private static KeyCodes m_KeyCodes;

    static KeyboardSettings()
    {
        if (PlayerPrefsHelper.HasKey("KeyboardSettingsPrefsKey"))
        {
            // Saved JSON replaces the defaults entirely, so an action missing from it throws on
            // GetKey until it is set.
            m_KeyCodes = JsonUtility.FromJson<KeyCodes>(PlayerPrefsHelper.GetString("KeyboardSettingsPrefsKey", string.Empty));
        }
        else
        {
            // Only the default layout gets bindings here. The alternative layout starts empty, so
            // GetKey with the alternative type throws for every action until SetKeyCodes adds one.
            m_KeyCodes = new KeyCodes();
            m_KeyCodes.KeyCodesDefault.Add(KeyType.Camera1, KeyCode.Alpha1);
            m_KeyCodes.KeyCodesDefault.Add(KeyType.Camera2, KeyCode.Alpha2);
            m_KeyCodes.KeyCodesDefault.Add(KeyType.Camera3, KeyCode.Alpha3);
            m_KeyCodes.KeyCodesDefault.Add(KeyType.Camera4, KeyCode.Alpha4);

            m_KeyCodes.KeyCodesDefault.Add(KeyType.Autopilot, KeyCode.U);

            m_KeyCodes.KeyCodesDefault.Add(KeyType.SpeedUp, KeyCode.W);
            m_KeyCodes.KeyCodesDefault.Add(KeyType.SpeedDown, KeyCode.S);

            m_KeyCodes.KeyCodesDefault.Add(KeyType.BreakDown, KeyCode.A);
            m_KeyCodes.KeyCodesDefault.Add(KeyType.BreakUp, KeyCode.D);

            m_KeyCodes.KeyCodesDefault.Add(KeyType.CabineLight, KeyCode.L);
            m_KeyCodes.KeyCodesDefault.Add(KeyType.OutLight, KeyCode.K);

            m_KeyCodes.KeyCodesDefault.Add(KeyType.BreakStop, KeyCode.B);
            m_KeyCodes.KeyCodesDefault.Add(KeyType.Horn, KeyCode.H);

            m_KeyCodes.KeyCodesDefault.Add(KeyType.OpenCloseDoors, KeyCode.O);
            m_KeyCodes.KeyCodesDefault.Add(KeyType.Informator, KeyCode.I);

            m_KeyCodes.KeyCodesDefault.Add(KeyType.Condicioner, KeyCode.J);
            m_KeyCodes.KeyCodesDefault.Add(KeyType.SignalDoors, KeyCode.F);

            m_KeyCodes.KeyCodesDefault.Add(KeyType.WiFi, KeyCode.Z);
            m_KeyCodes.KeyCodesDefault.Add(KeyType.Radio, KeyCode.X);

            m_KeyCodes.KeyCodesDefault.Add(KeyType.Monitor1, KeyCode.Keypad1);
            m_KeyCodes.KeyCodesDefault.Add(KeyType.Monitor2, KeyCode.Keypad2);
            m_KeyCodes.KeyCodesDefault.Add(KeyType.Monitor3, KeyCode.Keypad3);
            m_KeyCodes.KeyCodesDefault.Add(KeyType.Monitor4, KeyCode.Keypad4);

        }
    }

    public static KeyCode GetKey(KeyType keyType, KeyboardSettingsType settingsType = KeyboardSettingsType.Default)
    {
        return settingsType == KeyboardSettingsType.Default ? m_KeyCodes.KeyCodesDefault[keyType] : m_KeyCodes.KeyCodesAlternative[keyType];
    }

    public static void SetKeyCodes(KeyType keyType, KeyCode keyCode, KeyboardSettingsType settingsTpye = KeyboardSettingsType.Default)
    {
        if (settingsTpye == KeyboardSettingsType.Default)
        {
            // Frees the key from whichever action holds it. With W on SpeedUp, binding Horn to W
            // first sets SpeedUp to None and then sets Horn to W.
            if (m_KeyCodes.KeyCodesDefault.Contains(keyCode))
            {
                m_KeyCodes.KeyCodesDefault[m_KeyCodes.KeyCodesDefault.IndexOf(keyCode)] = KeyCode.None;
            }
            m_KeyCodes.KeyCodesDefault[keyType] = keyCode;
        }
        else
        {
            if (m_KeyCodes.KeyCodesAlternative.Contains(keyCode))
            {
                m_KeyCodes.KeyCodesAlternative[m_KeyCodes.KeyCodesAlternative.IndexOf(keyCode)] = KeyCode.None;
            }
            m_KeyCodes.KeyCodesAlternative[keyType] = keyCode;
        }

        // Both layouts are saved together after every change; the static constructor reads this
        // value back on the next run.
        PlayerPrefsHelper.SetString("KeyboardSettingsPrefsKey", JsonUtility.ToJson(m_KeyCodes));
    }
}
