using Xunit;

namespace Tests
{
    public class LocalisationTests
    {
        [Fact]
        public void registeredThaiTableTranslatesAndUnknownTextComesBackUnchanged()
        {
            I18n.Lang2Translator["th_TH"] = new l10n_th_th();
            I18n.lang = "th_TH";
            try {
                Assert.Equal("th_TH", I18n.lang);
                Assert.Equal("ยกเลิก", I18n._("Cancel"));
                Assert.Equal("no such msgid 42", I18n._("no such msgid 42"));
            } finally {
                // Later tests run the game untranslated, as a fresh process does.
                typeof(I18n).GetField("_translator", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            }
        }
    }
}
