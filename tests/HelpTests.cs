/*
 * Opens the pet panel's formation tab from the HUD, then opens and closes its help page. It checks
 * the page's first item text and that the formation help button is back on screen afterwards.
 */
using Xunit;

namespace Tests
{
    /// The help page from the formation screen.
    public class HelpTests : TestGame
    {
        [Fact]
        public void theFormationScreensHelpOpensThePageAndItsCloseButtonShutsIt()
        {
            reachHud("hal", "Hal");
            run("click " + ROOT + "panel_main/panel_function/panel/btn_pet", "wait 3", "click " + ROOT + "panel_pet/tab_functions/btn_tab_formation", "wait 2");
            string screen = run("click " + ROOT + "panel_pet/pet_formation/btn_help", "wait 1");
            Assert.Contains(ROOT + "panel_help/item_0/lab_text label \"Each class restrains another one\"", screen);
            Assert.Contains(ROOT + "panel_help/btn_close [button]", screen);

            screen = run("click " + ROOT + "panel_help/btn_close", "wait 1");
            // Closing removes the help panel from the screen text entirely.
            Assert.DoesNotContain("panel_help", screen);
            Assert.Contains(ROOT + "panel_pet/pet_formation/btn_help", screen);
        }
    }
}
