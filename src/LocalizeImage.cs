/*
 * Chooses the sprite for this object's Image by system language: TargetSprite when
 * Localizator.defaultLanguage equals TargetLanguage, otherwise EnglishSprite.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent( typeof( Image ) )]
public class LocalizeImage : MonoBehaviour
{
    #region Fields
    public SystemLanguage TargetLanguage;
    public Sprite TargetSprite, EnglishSprite;
    #endregion

    #region Cached Components
    Image Image;
    #endregion

    #region Unity event functions
    void Awake()
    {
        Image = GetComponent<Image>();
    }

    void Start()
    {
        if (Localizator.defaultLanguage == TargetLanguage)
        {
            // If the chosen sprite is unassigned, the Image keeps whatever it already shows.
            if (TargetSprite)
                Image.sprite = TargetSprite;
        }
        else
        {
            if (EnglishSprite)
                Image.sprite = EnglishSprite;
        }
    }
    #endregion
}
