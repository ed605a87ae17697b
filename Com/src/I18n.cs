using System;
using System.Collections.Generic;
using GNU.Gettext;

public abstract class I18n
{
    private I18n()
    {
    }

    public static readonly Dictionary<string, GettextResourceSet> Lang2Translator = new Dictionary<string, GettextResourceSet>();

    private static string _lang = "unknown";
    static private GettextResourceSet _translator = null;

    /// <summary>
    /// Set the Language.
    /// The language must be registered in Lang2Translator.
    /// </summary>
    /// <value>Name of language. Such as zh_CN, en_US, etc.</value>
    public static string lang
    {
        get
        {
            return _lang;
        }

        set
        {
            // Only registered names switch the translator. An unknown name sets _lang to "en_US"
            // but leaves the previous _translator in place, and does not look up en_US.
            if (Lang2Translator.ContainsKey(value))
            {
                Lang2Translator.TryGetValue(value, out _translator);
                _lang = value;
            }
            else
            {
                UnityEngine.Debug.LogError(string.Concat("Set language failed: unknow language", " \"", value, "\"! Use \"en_US\" instead."));
                _lang = "en_US";
            }
        }
    }

    public static GettextResourceSet translator
    {
        get
        {
            // Only the label is reset; _translator stays null, so callers still receive null.
            if (_translator == null)
            {
                // Language default is "en_US"
                _lang = "en_US";
            }
            return _translator;
        }
    }

    /// <summary> 
    /// Marks a string for translation and returns its translated text.
    /// The underline "_" is a shorthand of gettext(...)
    /// </summary>
    /// <returns> The translated string.</returns>
    /// <param name='s'> 
    /// String to be translated. 
    /// </param>
    public static String _(String s)
    {
        // With no translator, a lookup that throws, or a null result, the input string comes back
        // unchanged.
        if (translator != null)
        {
            try
            {
                String r = translator.GetString(s);
                return (r == null) ? s : r;
            }
            catch (Exception)
            {
                return s;
            }
        }
        return s;
    }

}
