using Xunit;

namespace Tests
{
    /// The way from the start to the main HUD, as a new user goes it: the game and the server
    /// stand-in in this process, driven by the player's typed commands.
    public class WayThroughTests : TestGame
    {
        [Fact]
        public void emptyNameIsRefusedThenTheCreatedRoleIsShownOnTheHud()
        {
            Assert.Contains(ROOT + "panel_create_role2/btn_create", loginAsNewUser("alice"));

            string screen = run("type " + ROOT + "panel_create_role2/input_name ", "click " + ROOT + "panel_create_role2/btn_create", "wait 1");
            Assert.Contains("Please input", screen);
            Assert.Contains(ROOT + "panel_create_role2/btn_create", screen);
            Assert.Empty(server.roles);

            screen = run("type " + ROOT + "panel_create_role2/input_name Alice", "click " + ROOT + "panel_create_role2/btn_create", "wait 6");
            Assert.Contains(ROOT + "panel_main/panel_head/panel_left/lab_role_name label \"[ff770d]Alice[-] [fcdb42]Lv.1[-]\"", screen);
            Assert.Contains("lab_silver label \"5000\"", screen);
            Assert.DoesNotContain("panel_create_role2", screen);
            Assert.Equal("", UnityEngine.PlayerPrefs.GetString("last_password", ""));
        }

        [Fact]
        public void logoutFromTheSettingsReturnsToTheLoginScreen()
        {
            server.keepRolesPerAccount = true;
            reachHud("bob", "Bob");
            run("click " + ROOT + "panel_main/panel_chat/panel/btn_chat", "wait 2",
                "click " + ROOT + "panel_chat/tab_functions/btn_tab_settings", "wait 2");

            string screen = run("click " + ROOT + "panel_settings/btn_logout", "wait 3");
            Assert.Contains(ROOT + "panel_login2/btn_llogin", screen);
            Assert.DoesNotContain("panel_main", screen);

            // Another account signs in, and its new role's first entry is a fresh start's: the guide's welcome, the gift heroes.
            Assert.Contains("pop_mob/lab_pop label \"Paladin answers your call!\"", enterAsNewRole("cleo", "Cleo"));
        }
    }
}
