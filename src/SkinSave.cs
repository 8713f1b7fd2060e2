/*
 * Holds one skin texture in a static field shared by every caller until SetSkin replaces it.
 */
using UnityEngine;

public class SkinSave
{
    private static Texture skinTemp;
    
    public static void SetSkin(Texture inputSkin)
    {
        skinTemp = inputSkin;
    }

    public static Texture GetSkin()
    {
        return skinTemp;
    }
}
