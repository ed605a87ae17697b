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

namespace Tests
{
    /// The game started in Thai: the configuration is found, the views' _("...") texts and
    /// the game's own messages come out of the Thai table.
    public class ThaiGameTests : TestGame
    {
        public ThaiGameTests() : base("--lang", "th_TH") { }

        [Fact]
        public void aViewTextAndAGameMessageComeOutInThai()
        {
            string login = run("wait 3");
            Assert.Contains(ROOT + "panel_login2/btn_llogin/lab_text label \"ล็อกอิน\"", login);
            Assert.Contains(ROOT + "panel_login2/login_panel_anim/btn_change_account/lab_text label \"เปลี่ยนบัญชี\"", login);
            loginAsNewUser("somchai");
            string screen = run("type " + ROOT + "panel_create_role2/input_name ", "click " + ROOT + "panel_create_role2/btn_create", "wait 1");
            Assert.Contains("panel_notice_board/panel/lab_text label \"กรุณาใส่ชื่อ", screen);
            Assert.Contains("Somchai", run("type " + ROOT + "panel_create_role2/input_name Somchai", "click " + ROOT + "panel_create_role2/btn_create", "wait 6"));
        }

        public override void Dispose()
        {
            base.Dispose();
            // Later tests run the game untranslated, as a fresh process does.
            typeof(I18n).GetField("_translator", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        }
    }
}
