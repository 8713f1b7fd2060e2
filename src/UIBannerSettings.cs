/*
 * When the build config reports a banner, Awake moves UI elements onto alternative anchors: every
 * itemCanvas copies bannerRect's anchors, and the next-map and next-level buttons copy their own
 * banner templates. Without a banner nothing changes, so the anchors set in the scene serve as the
 * no-banner layout.
 */
using UnityEngine;

public class UIBannerSettings : MonoBehaviour 
{
    public RectTransform bannerRect;
    public RectTransform[] itemCanvas;

    public RectTransform[] btnsNextMap;
    public RectTransform[] btnsNextLevel;

    public RectTransform bannerNextMap;
    public RectTransform bannerNextLvl;

    bool banner;

    void Awake()
    {
        banner = AMConfigsParser.AMBuildParamsInside.hasBanner;

        if(banner)
        {
            for(int i=0;i< itemCanvas.Length; i++)
            {
                itemCanvas[i].anchorMax = bannerRect.anchorMax;
                itemCanvas[i].anchorMin = bannerRect.anchorMin;
            }

            for (int i = 0; i < btnsNextMap.Length; i++)
            {
                btnsNextMap[i].anchorMax = bannerNextMap.anchorMax;
                btnsNextMap[i].anchorMin = bannerNextMap.anchorMin;
            }

            for (int i = 0; i < btnsNextLevel.Length; i++)
            {
                btnsNextLevel[i].anchorMax = bannerNextLvl.anchorMax;
                btnsNextLevel[i].anchorMin = bannerNextLvl.anchorMin;
            }
        }
    }
}
