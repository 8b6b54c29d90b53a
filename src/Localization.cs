/*
 * Applies the player's language through SmartLocalization. Start loads en-GB when it is supported,
 * shows a panel when the app's bundle identifier is neither of two listed values, and reapplies
 * the language kept in PlayerPrefs. The static getters look up a key inside a named category and
 * fall back to the key itself. SetLocale rewrites those listed Text elements whose text matches a
 * value in the current language, then loads the new language.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Localization : MonoBehaviour
{
    public static Localization instance;

    [SerializeField]
    private Font ru;
    [SerializeField]
    private Font en;

    public Text[] allTexts;
    public Transform transf;
    public bool getTexts;
     public GameObject panel;
    public Dropdown languageDropdown;
    private void Awake()
    {
        instance = this;
    }

    [ExecuteInEditMode]
    void Start()
    {
        if (SmartLocalization.LanguageManager.Instance.IsCultureSupported("en-GB"))
            SmartLocalization.LanguageManager.Instance.ChangeLanguage("en-GB");

        ПроверкаБандла();

        // A language saved earlier overrides the en-GB default set above.
        if (PlayerPrefs.HasKey("Language"))
            SetLocale(PlayerPrefs.GetString("Language"));
        // The dropdown shows the kept language, so that choosing another one changes its value.
        if (languageDropdown && PlayerPrefs.HasKey("Language"))
            languageDropdown.value = languageDropdown.options.FindIndex(o => o.text == PlayerPrefs.GetString("Language"));
    }


    public static string GetTutorialLane(string engName)
    {
        return GetValueWithinCategory("Tutorial.", engName);
    }

    public static string GetItemName(string engName)
    {
        return GetValueWithinCategory("Item.", engName);
    }

    public static string GetTip(string engName)
    {
        return GetValueWithinCategory("Tips.", engName);
    }

    public static string GetTabName(string engName)
    {
        return GetValueWithinCategory("Tab.", engName);
    }

    public static string GetFishingName(string engName)
    {
        return GetValueWithinCategory("Fishing.", engName);
    }

    public static string GetDescriptionLane( string engName)
    {
        return GetValueWithinCategory("Description.", engName);
    }
    /// <summary>
    /// Category and key are joined into one key, e.g. Item. and Axe give Item.Axe; when the
    /// category holds no such key, the key passed in is returned unchanged, so a missing entry
    /// shows untranslated.
    /// </summary>
    public static string GetValueWithinCategory(string category, string key)
    {
        var categoryKeys = SmartLocalization.LanguageManager.Instance.GetKeysWithinCategory(category);

        if (categoryKeys.Exists(x => x == category + key))
            return SmartLocalization.LanguageManager.Instance.GetTextValue(categoryKeys.Find(x => x == category + key));
        else
            return key;
    }

   

    public void ПроверкаБандла()
    {
        if (Application.bundleIdentifier != "com.renreZa.sitf" && Application.bundleIdentifier != "com.renreZa.sievolvecreativ")
        {
            panel.SetActive(true);
        }
    }

    public void SetLocale(Dropdown dropdown)
    {
        // The option's display text is used as the language name, so it is compared with the
        // loaded culture's language code.
        SetLocale(dropdown.options[dropdown.value].text);
    }

    public void SetLocale(string name)
    {
        PlayerPrefs.SetString("Language", name);
        // Keys come from the Menu. category while the MainMenu scene is loaded and from Game.
        // otherwise; every name other than ru gets the en font.
        string keyPrefix = !SceneManager.GetSceneByName("MainMenu").isLoaded ? "Game." : "Menu.";
        Font targetFont = name == "ru" ? ru : en;

        string currentLanguale = SmartLocalization.LanguageManager.Instance.CurrentlyLoadedCulture.languageCode;

        // Texts are matched by their visible string: for each key, the value in the current
        // language is compared with each Text, and on a match the language is switched to the new
        // one just long enough to read that key's translation, then switched back. Texts that
        // match no key keep their string, and when the name equals the current language code
        // nothing is rewritten.
        if (name != currentLanguale)
        {
            foreach (string key in SmartLocalization.LanguageManager.Instance.GetKeysWithinCategory(keyPrefix)) // Get keys of the lang you wish to translate FROM 
            {
                string keyValue = SmartLocalization.LanguageManager.Instance.GetTextValue(key);

                foreach (Text txt in allTexts)
                {
                    if (txt == null || txt.text != keyValue)
                        continue;
                    SmartLocalization.LanguageManager.Instance.ChangeLanguage(name);
                    txt.text = SmartLocalization.LanguageManager.Instance.GetTextValue(key);
                    txt.font = targetFont;
                    SmartLocalization.LanguageManager.Instance.ChangeLanguage(currentLanguale);
                }
            }
        }
        // The new language stays loaded after the loop, so later lookups through the static
        // getters use it.
        SmartLocalization.LanguageManager.Instance.ChangeLanguage(name);
    
    }

}
