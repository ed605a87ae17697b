using Xunit;

namespace Tests
{
    /// Shops, currency and payment, from the main HUD: the shop, alchemy, recharge, the
    /// first-recharge reward, VIP privileges and the month card.
    public class ShopPaymentTests : TestGame
    {
        const string HEAD = ROOT + "panel_main/panel_head/panel_left/";

        [Fact]
        public void vipPanelShowsTheLevelOfTheSumRechargedAndPagesThroughTheLevels()
        {
            reachHud("vera", "Vera");
            string screen = run("click " + HEAD + "btn_vip", "wait 1");
            Assert.Contains(ROOT + "panel_vip/lab_vip_current_level label \"4\"", screen);
            Assert.Contains("panel_vip/lab_vip_exp label \"350/600\"", screen);
            Assert.Contains("panel_vip/lab_vip_desc label \"VIP 4: more daily purchases", screen);
            Assert.DoesNotContain("panel_vip/lab_become_to_vip", screen);

            screen = run("click " + ROOT + "panel_vip/btn_arrow_right", "wait 1");
            Assert.Contains("panel_vip/lab_current_vip_page label \"5\"", screen);
            Assert.Contains("panel_vip/lab_vip_desc label \"VIP 5: more daily purchases", screen);
            Assert.Contains("panel_vip/lab_become_to_vip label \"Become to Vip\"", screen);
        }
    }
}
