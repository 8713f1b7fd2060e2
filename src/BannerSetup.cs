/*
 * Makes room for a banner at the bottom of the layout by raising the bottom anchors of the menu
 * and optional user widgets and the banner's top anchor to one shared height, or by resetting them
 * to zero and hiding the banner; when CustomUI is set, SetBanner changes nothing.
 */
using UnityEngine;

public class BannerSetup : MonoBehaviour
{
    public UIWidget menuWidget;
    public UIWidget bannerWidget;
    public UIWidget userWidget;
    public UIRoot uiRoot;
    public bool CustomUI;

    void Awake()
    {
    }

    void ShowBanner()
    {
        // The height is 16 percent of the smaller of manualHeight and manualHeight scaled by the
        // screen aspect, using integer math first; with manualHeight 720 on a 1080x1920 screen,
        // min(720, 405) times 0.16 gives 64.8, and the cast truncates it to 64.
        int height = (int)(Mathf.Min(uiRoot.manualHeight, uiRoot.manualHeight * Screen.width / Screen.height) * 0.160f);
        bannerWidget.gameObject.SetActive(true);
        menuWidget.bottomAnchor.absolute = height;
        if (userWidget)
        {
            userWidget.bottomAnchor.absolute = height;
        }
        bannerWidget.topAnchor.absolute = height;
    }

    void HideBanner()
    {
        menuWidget.bottomAnchor.absolute = 0;
        if (userWidget)
        {
            userWidget.bottomAnchor.absolute = 0;
        }
        bannerWidget.topAnchor.absolute = 0;
        // The anchors are zeroed before the banner is deactivated, so the widgets drop back to the
        // screen bottom.
        bannerWidget.gameObject.SetActive(false);
    }

    public void SetBanner()
    {
        SetBanner(AMConfigsParser.AMBuildParamsInside.hasBanner);
    }

    public void SetBanner(bool value)
    {
        if (!CustomUI)
        {
            if (value)
            {
                ShowBanner();
            }
            else
            {
                HideBanner();
            }
        }
    }
}
