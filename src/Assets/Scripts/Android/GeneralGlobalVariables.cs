/*
 * Keeps static app-wide settings: a GUI-blocking flag, the chosen language code and the Firebase
 * topic. The language and topic are stored in PlayerPrefs and saved right away. SetStoryShop loads
 * the stored language and falls back to "_usa" when none is stored or the stored code is "_hol" or
 * "_el". GetDataPath gives the persistent data folder used for files such as the shared image.
 */
using UnityEngine;
using Blog;

public class GeneralGlobalVariables
{

    /// <summary>
    /// Set while a scroll bar is being pressed or dragged, and cleared when it is released.
    /// </summary>
    public static bool disableGUI = false;

    public static string strMyLanguage;

    public static void SetStoryShop()
    {
        if (PlayerPrefs.HasKey("choosenLanguage"))
        {
            strMyLanguage = PlayerPrefs.GetString("choosenLanguage");
            // These two codes are replaced by "_usa", which also overwrites the saved preference.
            if (strMyLanguage == "_hol" || strMyLanguage == "_el")
            {
                SetMyLanguge("_usa");
            }
        }
        else
        {
            SetMyLanguge("_usa");
        }
    }

    public static void SetMyLanguge(string language)
    {
        string languages = "_usa_eng_srb_ru_fr_de_es_pt_ita_tr_pl_el_hols_br_ar_ir_ja_id_ko_ch";
        // This is a substring test on the joined list, so any fragment of it, such as "_us", is
        // accepted and saved.
        if (languages.Contains(language) == true)
        {
            strMyLanguage = language;
            PlayerPrefs.SetString("choosenLanguage", language);
            PlayerPrefs.Save();
        }
        else
        {
            Debug.LogError("Jezik --" + language + "-- ne postoji u listi jezika!!!");
        }
    }

    public static string GetDataPath()
    {
        return Application.persistentDataPath;
    }

    public static string GetFireBaseTopic()
    {
        if (PlayerPrefs.HasKey("FirebaseAnimaStoryTopic"))
        {
            return PlayerPrefs.GetString("FirebaseAnimaStoryTopic");
        }

        // Used until SetFireBaseTopic has stored a topic.
        return "Blog_gp_usa";
    }

    public static void SetFireBaseTopic(string topic)
    {
        PlayerPrefs.SetString("FirebaseAnimaStoryTopic", topic);
        PlayerPrefs.Save();
    }

    public static float timeForScrollRefresh = 0.5f;
}
