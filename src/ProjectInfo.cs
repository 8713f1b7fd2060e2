/*
 * Loads two JSON files from StreamingAssets when the component wakes. am_builds.txt becomes the
 * static BuildSettings, built from the first entry of build_params, and am_project.txt fills
 * AvailableLanguages and writes the screen orientation into its parsed node. Each coroutine reads
 * its file directly, or through WWW when the path is a URL, and maps two-letter language codes to
 * SystemLanguage through LanguageKeyCompare. The build coroutine calls Localizator.Init once
 * BuildSettings is set.
 */
using UnityEngine;
using System.IO;
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;

public class ProjectInfo : MonoBehaviour
{
    public class Build
    {
        public string bundle;
        public string innerID;
        public string platform;
        public SystemLanguage[] BuildLanguages;
        public string payment;
        public bool unlock;
        public bool has_banner;
        public Build(string bun, string inID, string plat, JSONArray languages, string paym, bool unl, bool banner)
        {
            bundle = bun;
            innerID = inID;
            platform = plat;
            BuildLanguages = new SystemLanguage[languages.Count];
            for (int i = 0; i < languages.Count; i++)
            {
                try
                {
                    // An unknown code is logged and that slot keeps the enum's default value, so
                    // the array length still matches the JSON.
                    BuildLanguages[i] = LanguageKeyCompare[languages[i]];
                }
                catch
                {
                    Debug.LogError(string.Format("Language key {0} not found!", (string)languages[i]));
                }
            }
            payment = paym;
            unlock = unl;
            has_banner = banner;
        }
    }

    public static SystemLanguage[] AvailableLanguages { get; set; }
    public static string BannerPositionX { get; set; }
    public static string BannerPositionY { get; set; }
    private static void WriteJSONToFile(string path, JSONNode ParsedJson)
    {
    }
    /// <summary>
    /// Keys are the uppercase codes used in the JSON, and the default comparer is case-sensitive,
    /// so "en" is not found.
    /// </summary>
    static Dictionary<string, SystemLanguage> LanguageKeyCompare = new Dictionary<string, SystemLanguage>()
    {
        {"EN",SystemLanguage.English},
        {"CN",SystemLanguage.Chinese},
        {"JP",SystemLanguage.Japanese},
        {"KO",SystemLanguage.Korean},
        {"FR",SystemLanguage.French},
        {"DE",SystemLanguage.German},
        {"IT",SystemLanguage.Italian},
        {"RU",SystemLanguage.Russian},
        {"PT",SystemLanguage.Portuguese},
        {"ES",SystemLanguage.Spanish},
    };
    IEnumerator ProjectInfo_coroutine()
    {
        string path = Application.streamingAssetsPath + "/am_project.txt";
        string jsonString = string.Empty;

        // On platforms such as Android, streaming assets sit inside an archive behind a URL-style
        // path that File cannot open, so WWW reads them.
        if (path.Contains("://"))
        {
            WWW www = new WWW(path);
            yield return www;
            jsonString = www.text;
        }
        else
        {
            using (StreamReader sr = File.OpenText(path))
            {
                jsonString = sr.ReadToEnd();
            }
        }

        JSONNode ProjInfo = JSON.Parse(jsonString);
        JSONArray AL = ProjInfo["project_info"]["available_languages"].AsArray;
        AvailableLanguages = new SystemLanguage[AL.Count]; ;
        for (int i = 0; i < AL.Count; i++)
            AvailableLanguages[i] = LanguageKeyCompare[AL[i]];
        // Width greater than height means landscape, e.g. 1920x1080; a square screen counts as
        // portrait.
        ProjInfo["project_info"]["orientation"] = Screen.width > Screen.height ? "landscape" : "portrait";

		WriteJSONToFile(Application.streamingAssetsPath + "/am_project.txt", ProjInfo);
    }

    IEnumerator BuildInfo_coroutine()
    {
        string path = Application.streamingAssetsPath + "/am_builds.txt";
        string jsonString = string.Empty;

        if (path.Contains("://"))
        {
            WWW www = new WWW(path);
            yield return www;
            jsonString = www.text;
        }
        else
        {
            using (StreamReader sr = File.OpenText(path))
            {
                jsonString = sr.ReadToEnd();
            }
        }

        JSONNode BuildsInfo = JSON.Parse(jsonString);

        // Only the first build entry is used; any others in the array are ignored.
        JSONNode nBuild = BuildsInfo["build_params"].AsArray[0];

        BuildSettings = new Build(nBuild["bundle"],
            nBuild["innedID"],
            nBuild["platform"],
            nBuild["language"].AsArray,
            nBuild["payment"],
            nBuild["unlock"].AsBool,
            nBuild["has_banner"].AsBool);

        Localizator.Init();
    }

    /// <summary>
    /// Null until BuildInfo_coroutine finishes. With a local file that happens inside the
    /// StartCoroutine call; with WWW it happens at least a frame later.
    /// </summary>
    public static Build BuildSettings;
    void Awake() { Init(); }
    public void Init()
    {
        // StartCoroutine runs each coroutine up to its first yield at once, so with local files
        // both finish here, build info first.
        StartCoroutine(BuildInfo_coroutine());
        StartCoroutine(ProjectInfo_coroutine());
    }
}
