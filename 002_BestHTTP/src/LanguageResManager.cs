/*
 * Turns the player's language setting (QualitySettingData.Language 0, 1 or 2) into a language file
 * name, that file's text and matching fonts. Init prepares the resource loader before reading the
 * language text. LoadLanguage recomputes the name and text from the current setting and then calls
 * LanguageConfig.ReadXml. The font getters load the asset for the current language on every call
 * and keep the latest result in a field. The Set helpers apply that result to UI components.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class LanguageResManager : Singleton<LanguageResManager>
{
    private Font _font;
    private TMP_FontAsset _fontAsset;
    /// <summary>
    /// Raw text of the current language file, or empty when nothing was found.
    /// </summary>
    private string _languageTxt;
    private string _languageName = null;

    public LanguageResManager()
    {
    }

    public override void Init()
    {
        base.Init();
        // InitLoad runs before SetLanguageTxt, which reads the loader's XmlLoader data.
        Singleton<ResourcesManager>.Instance.ResourceLoader.InitLoad();
        SetLanguageConfigName();
        SetLanguageTxt();
    }

    public string LanguageTxt { get { return _languageTxt; } }

    public string LanguageName { get { return _languageName; } }

    public void LoadLanguage()
    {
        SetLanguageConfigName();
        SetLanguageTxt();
        LanguageConfig.ReadXml();
    }

    public void SetLanguageTxt()
    {
        _languageTxt = GetLanguageTxt();
    }

    public string GetLanguageTxt()
    {
        string language = GetLanguageStr(Singleton<ProxyUser>.Instance.QualitySettingData.Language);
        // GetLanguageStr never returns empty, so this branch always runs. An unknown language
        // yields the bare name "Language_".
        if (!string.IsNullOrEmpty(language))
        {
            string str = string.Empty;
            // Example: language 2 gives "Language_en", which is looked up as "Language_en.xml" in
            // the preloaded XML data. If that is absent or empty, the text is loaded from
            // "config/Language/Language_en".
            if (Singleton<ResourcesManager>.Instance.ResourceLoader.XmlLoader.AllXmlDatas.ContainsKey(language + ".xml"))
            {
                str = Singleton<ResourcesManager>.Instance.ResourceLoader.XmlLoader.AllXmlDatas[language + ".xml"];
            }
            if (string.IsNullOrEmpty(str))
            {
                str = Singleton<ResourcesManager>.Instance.ResourceLoader.LoadTxt("config/Language/" + language, true, false);
            }
            return str;
        }
        return string.Empty;
    }

    public void SetLanguageConfigName()
    {
        _languageName = GetLanguageStr(Singleton<ProxyUser>.Instance.QualitySettingData.Language);
    }

    public void SetFont(Text[] texts)
    {
        if (texts != null)
        {
            // A null array is ignored, and the single-Text overload skips null entries.
            for (int i = 0, len = texts.Length; i < len; ++i)
            {
                SetFont(texts[i]);
            }
        }
    }

    public void SetFont(Text text)
    {
        if (text != null)
        {
            text.font = GetCurFont();
        }
    }

    private bool _CheckFont(string fontName)
    {
        // True only for the three language font names that GetCurFont can load.
        return fontName == "blackgaugebody_cn" || fontName == "blackgaugebody_tw" || fontName == "blackgaugebody_en";
    }


    public Font GetCurFont()
    {
        string fontName = _font == null ? string.Empty : _font.name;

        // The cn font is the default, so an unsupported language value logs an error but still
        // gets a font.
        string str = "blackgaugebody_cn";
        if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 0)
        {
            str = "blackgaugebody_cn";
        }
        else if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 1)
        {
            str = "blackgaugebody_tw";
        }
        else if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 2)
        {
            str = "blackgaugebody_en";
        }
        else
        {
            RENMERIODebuger.LogError("找不到该语言相对应的字体：");
        }


        if (!string.IsNullOrEmpty(str))
        {
            // The font is reloaded on every call. _font keeps only the latest result.
            _font = Singleton<ResourcesManager>.Instance.ResourceLoader.FontLoader.Load("Resources/Language/" + str) as Font;
        }

        return _font;
    }

    public void SetFontAsset(TextMeshProUGUI textProMesh)
    {
        if (textProMesh != null)
        {
            textProMesh.font = GetCurFontAsset();
        }
    }

    /// <summary>
    /// 获取TextProMeshPro 资源
    /// </summary>
    public TMP_FontAsset GetCurFontAsset()
    {
        string fontName = _fontAsset == null ? string.Empty : _fontAsset.name;
        // Same fallback as GetCurFont: an unknown language logs an error and keeps the default
        // asset name.
        string str = @"buttonfontSDF2";
        if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 0)
        {
            str = @"buttonfontSDF2";
        }
        else if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 1)
        {
            str = @"buttonfontSDF2_tw";
        }
        else if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 2)
        {
            str = @"buttonfontSDF2_tw";
        }
        else
        {
            RENMERIODebuger.LogError("找不到该语言相对应的字体：");
        }
        // _fontAsset is shared with GetCurBtnFontAsset, so it holds whichever asset was loaded
        // last.
        _fontAsset = Singleton<ResourcesManager>.Instance.ResourceLoader.FontLoader.Load("Resources/Fonts/" + str) as TMP_FontAsset;
        return _fontAsset;
    }

    public void SetBtnFontAsset(TextMeshProUGUI textProMesh)
    {
        if (textProMesh != null)
        {
            textProMesh.font = GetCurBtnFontAsset();
        }
    }


    public TMP_FontAsset GetCurBtnFontAsset()
    {
        string fontName = _fontAsset == null ? string.Empty : _fontAsset.name;
        string str = "buttonfont";
        if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 0)
        {
            str = "buttonfont";
        }
        else if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 1)
        {
            str = "buttonfont_tw";
        }
        else if (Singleton<ProxyUser>.Instance.QualitySettingData.Language == 2)
        {
            str = "buttonfont_tw";
        }
        else
        {
            RENMERIODebuger.LogError("找不到该语言相对应的字体：");
        }
        _fontAsset = Singleton<ResourcesManager>.Instance.ResourceLoader.FontLoader.Load("Resources/Fonts/" + str) as TMP_FontAsset;
        return _fontAsset;
    }

    /// <summary>
    /// Example: 1 gives "Language_tw". Values other than 0, 1 and 2 give just "Language_".
    /// </summary>
    public string GetLanguageStr(int language)
    {
        string result = "Language_";
        if (language == 0)
        {
            result += "cn";
        }
        else if (language == 1)
        {
            result += "tw";
        }
        else if (language == 2)
        {
            result += "en";
        }
        return result;
    }

    /// <summary>
    /// Appends the language suffix to a path, e.g. ("plot/intro", 2) gives "plot/intro_en". Other
    /// values return the path unchanged.
    /// </summary>
    public string GetPoltByLanguageStr(string path, int language)
    {
        string result = path;
        if (language == 0)
        {
            result += "_cn";
        }
        else if (language == 1)
        {
            result += "_tw";
        }
        else if (language == 2)
        {
            result += "_en";
        }
        return result;
    }
}
