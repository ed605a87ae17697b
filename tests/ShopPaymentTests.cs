/*
 * Tests the shop and payment panels from the HUD with scripted clicks, asserting on the printed
 * screen that each run call returns. Real-money buys go out through Bonjour, whose
 * exchangeAnswered event this class handles for as long as the instance lives. Each answer is
 * logged into bills, and a paid answer makes the test server push the recharge result, so a test
 * can check both the bill trail and what the game shows afterwards. The shows and notice helpers
 * condense repeated asserts, and openRecharge leads past the first-recharge reward that the
 * recharge button opens first.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// Shops, currency and payment, from the main HUD: the shop, alchemy, recharge, the
    /// first-recharge reward, VIP privileges and the month card.
    public class ShopPaymentTests : TestGame
    {
        /// <summary>
        /// Path prefixes that the tests join with child names.
        /// </summary>
        const string HEAD = ROOT + "panel_main/panel_head/panel_left/";
        const string ICONS = ROOT + "panel_main/panel_icon/panel/";
        const string RECHARGE = ROOT + "panel_recharge/";
        const string REWARD = ROOT + "panel_first_recharge/";

        /// <summary>
        /// Holds one entry per bill answer, as the bill number followed by paid or unpaid, in the
        /// order the answers arrive. Tests compare it with an exact array, so a second answer in a
        /// test that expects one makes that test fail.
        /// </summary>
        readonly List<string> bills = new List<string>();

        /// <summary>
        /// Subscribing per instance ties each test's handler to that instance's bills list and
        /// server.
        /// </summary>
        public ShopPaymentTests()
        {
            Bonjour.exchangeAnswered += onExchangeAnswered;
        }

        /// <summary>
        /// Unsubscribing before the base disposal keeps a finished test's handler from still
        /// logging bills and pushing to its server if Bonjour outlives this instance.
        /// </summary>
        public override void Dispose()
        {
            Bonjour.exchangeAnswered -= onExchangeAnswered;
            base.Dispose();
        }

        /// <summary>
        /// Asserts each part in order and stops at the first part that is missing.
        /// </summary>
        static void shows(string screen, params string[] parts)
        {
            foreach (string part in parts) Assert.Contains(part, screen);
        }

        /// The notice board holds the text (the print wraps it at any space).
        static void notice(string screen, string text)
        {
            // Regex.Escape turns each space into an escaped space, which is then swapped for \s.
            // For example, Get Silver Coinx10000 becomes Get\sSilver\sCoinx10000 and still matches
            // across a wrapped line. The [^"]* lets the text start anywhere inside the label, and
            // colour tags such as [fcfa35] are escaped so they match literally.
            Assert.Matches("panel_notice_board/panel/lab_text label \"[^\"]*" + Regex.Escape(text).Replace("\\ ", "\\s"), screen);
        }

        /// From the HUD to the recharge panel, past the first-recharge reward it offers first.
        string openRecharge(string account, string name)
        {
            reachHud(account, name);
            // The recharge button first opens the first-recharge panel. Closing that panel leaves
            // the recharge panel, and its screen is returned.
            run("click " + ICONS + "btn_recharge", "wait 2");
            return run("click " + REWARD + "btn_close", "wait 1");
        }

        /// The PP SDK's answer to a bill; a paid one reaches the game server, which sends the result.
        void onExchangeAnswered(string billNo, bool paid)
        {
            // Logging happens before the push, so bills already holds the answer when the result
            // arrives. An unpaid answer pushes nothing.
            bills.Add(billNo + (paid ? " paid" : " unpaid"));
            if (paid) server.push("TokenRechargeResultNotify", "TokenNotify:TokenNotify_recharge");
        }

        [Fact]
        public void rechargePackagesComeFromTheServerAndABuyGoesToThePpSdkWhichLeavesItUnpaid()
        {
            // Prices, bonuses, base amounts, tags and the VIP experience bar are all read from the
            // served packages.
            string screen = openRecharge("rita", "Rita");
            shows(screen, RECHARGE + "goods/btn_goods_0/lab_price label \"$0.99\"",
                RECHARGE + "goods/btn_goods_0/lab_reward label \"+10\"",
                RECHARGE + "goods/btn_goods_3/lab_base label \"200\"",
                RECHARGE + "goods/btn_goods_3/lab_tag label \"Praise her\"",
                RECHARGE + "sld_vip_exp/lab_vip_exp label \"350/600\"");

            screen = run("click " + RECHARGE + "goods/btn_goods_1", "wait 2");
            // The buy produces bill PP-0001, answered unpaid. No push follows, so gold stays at
            // 100, no success notice appears and the recharge panel stays open.
            Assert.Equal(new[] { "PP-0001 unpaid" }, bills);
            Assert.Contains("lab_gold label \"100\"", screen);
            Assert.DoesNotContain("recharge success", screen);
            Assert.Contains(RECHARGE + "goods/btn_goods_1/lab_price", screen);

            // VIP 4 when it opened and still: closing asks nothing.
            screen = run("click " + RECHARGE + "btn_close", "wait 1");
            Assert.DoesNotContain("check in reward", screen);
            Assert.DoesNotContain(RECHARGE, screen);
        }

        [Fact]
        public void firstRechargeRewardIsOfferedOnTheRechargePanelAndClaimed()
        {
            reachHud("fred", "Fred");
            // Without openRecharge, the first screen shows the first-recharge panel alone. Its Get
            // Reward button claims the reward and leaves the recharge panel behind.
            string screen = run("click " + ICONS + "btn_recharge", "wait 2");
            shows(screen, REWARD + "btn_todo_recharge/lab_text label \"Get Reward\"",
                REWARD + "rewards/btn_reward_0/lab_name label \"Gold Coins\"",
                REWARD + "rewards/btn_reward_0/lab_count label \"100\"",
                REWARD + "rewards/btn_reward_1/lab_name label \"Witch\"");
            Assert.DoesNotContain(RECHARGE, screen);

            screen = run("click " + REWARD + "btn_todo_recharge", "wait 1");
            // The claim reports its silver through the notice board while the reward panel closes.
            notice(screen, "Get Silver Coinx10000");
            Assert.DoesNotContain(REWARD, screen);
            Assert.Contains(RECHARGE + "goods/btn_goods_0", screen);

            // Its VIP button goes to the VIP privileges.
            screen = run("click " + RECHARGE + "btn_vip", "wait 1");
            // The VIP page shows level 4, the same level the recharge panel's experience bar
            // implies.
            Assert.Contains(ROOT + "panel_vip/lab_vip_current_level label \"4\"", screen);
            Assert.DoesNotContain(RECHARGE, screen);
        }

        [Fact]
        public void aPaidRechargeShowsItsResultAndOffersTheFirstRechargeReward()
        {
            openRecharge("paula", "Paula");
            // Set before the buy so that Bonjour answers the bill as paid, which through
            // onExchangeAnswered makes the server push the recharge result.
            Bonjour.answerPaidForTest = true;
            string screen = run("click " + RECHARGE + "goods/btn_goods_0", "wait 2");
            Assert.Equal(new[] { "PP-0001 paid" }, bills);
            // The success text may be split either by a printed backslash-n or by whitespace, so
            // the pattern accepts both.
            Assert.Matches("panel_notice_board/panel/lab_text label \"[^\"]*recharge(\\\\n|\\s)success", screen);
            notice(screen, "[fcfa35]Get Gold Coinx20[-]");
            // Gold reads 120 next to the Gold Coinx20 notice, and the first-recharge panel now
            // offers Get Reward.
            shows(screen, "lab_gold label \"120\"",
                REWARD + "btn_todo_recharge/lab_text label \"Get Reward\"");
        }

        [Fact]
        public void vipPanelShowsTheLevelOfTheSumRechargedAndPagesThroughTheLevels()
        {
            reachHud("vera", "Vera");
            // Level 4 with 350/600 experience, and the Become to Vip label is absent on the
            // current level's page.
            string screen = run("click " + HEAD + "btn_vip", "wait 1");
            shows(screen, ROOT + "panel_vip/lab_vip_current_level label \"4\"",
                "panel_vip/lab_vip_exp label \"350/600\"",
                "panel_vip/lab_vip_desc label \"VIP 4: more daily purchases");
            Assert.DoesNotContain("panel_vip/lab_become_to_vip", screen);

            // Paging right shows level 5's description together with the Become to Vip label.
            screen = run("click " + ROOT + "panel_vip/btn_arrow_right", "wait 1");
            shows(screen, "panel_vip/lab_current_vip_page label \"5\"",
                "panel_vip/lab_vip_desc label \"VIP 5: more daily purchases",
                "panel_vip/lab_become_to_vip label \"Become to Vip\"");

            // Its Recharge goes to recharge: the game's text for too little gold.
            notice(run("click " + ROOT + "panel_vip/btn_recharge", "wait 1"), "Dear~Your gold coins is not enough~Come on recharge~");
        }

        [Fact]
        public void monthCardFromTheRechargePanelDrawsTodaysGoldAndItsBuyingGoesToThePpSdk()
        {
            openRecharge("mona", "Mona");
            const string CARDS = ROOT + "panel_month_card/";
            // Card 0 is held, so it shows a draw button with its days left instead of a buy
            // button, while card 1 shows its price.
            string screen = run("click " + RECHARGE + "btn_month_card", "wait 1");
            Assert.Contains(CARDS + "card_0/btn_draw/lab_text label \"Can Draw: 11 days\"", screen);
            Assert.Contains(CARDS + "card_1/btn_buy/lab_text label \"$9.38 Buy\"", screen);
            Assert.DoesNotContain(CARDS + "card_0/btn_buy", screen);
            Assert.DoesNotContain(RECHARGE, screen);

            // Drawing lowers the days from 11 to 10 and swaps btn_draw for btn_drawn. It also adds
            // 100 gold, ending at 200, which means the account held 100 before the draw.
            screen = run("click " + CARDS + "card_0/btn_draw", "wait 1");
            Assert.Contains(CARDS + "card_0/btn_drawn/lab_text label \"Can Draw: 10 days\"", screen);
            Assert.DoesNotContain(CARDS + "card_0/btn_draw/", screen);
            Assert.Contains("lab_gold label \"200\"", screen);
            notice(screen, "[fcfa35]Get Gold Coinx100[-]");

            // Buying card 1 goes out as bill PP-0001 and is answered unpaid. Closing the card
            // panel then returns to the recharge panel.
            run("click " + CARDS + "card_1/btn_buy", "wait 1");
            Assert.Equal(new[] { "PP-0001 unpaid" }, bills);
            screen = run("click " + CARDS + "btn_close", "wait 1");
            Assert.Contains(RECHARGE + "goods/btn_goods_0", screen);
        }

        [Fact]
        public void alchemyTurnsGoldIntoSilverAndHonorAndTheStaminaPromptIntoStaminaAtTheConfiguredPrices()
        {
            reachHud("alma", "Alma");
            const string ALCHEMY = ROOT + "panel_alchemy/";
            string screen = run("click " + ICONS + "btn_alchemy", "wait 2");
            // The left side turns 20 gold into 5000 silver with 13 conversions left, and the right
            // side turns gold into honor at 30.
            shows(screen, ALCHEMY + "panel_left/lab_price label \"[52a7ff]20[-]\"",
                ALCHEMY + "panel_left/lab_can_got label \"[52a7ff]5000[-]\"",
                ALCHEMY + "panel_left/lab_remaining label \"Remaining:[43ff3e]13[-]\"",
                ALCHEMY + "panel_right/lab_price label \"[52a7ff]30[-]\"");

            // One left conversion takes gold from 100 to 80 and silver from 5000 to 10000. The
            // remaining count falls from 13 to 12, and the next price rises from 20 to 40.
            screen = run("click " + ALCHEMY + "panel_left/btn_convert", "wait 1");
            shows(screen, ALCHEMY + "lab_gold label \"80\"",
                ALCHEMY + "lab_silver label \"10000\"",
                ALCHEMY + "panel_left/lab_remaining label \"Remaining:[43ff3e]12[-]\"",
                ALCHEMY + "panel_left/lab_price label \"[52a7ff]40[-]\"");
            notice(screen, "Get Silver Coinx5000");

            // After a two-second wait, the right conversion takes gold from 80 to 50 at its price
            // of 30 and leaves one honor conversion.
            screen = run("wait 2", "click " + ALCHEMY + "panel_right/btn_convert", "wait 1");
            shows(screen, ALCHEMY + "lab_gold label \"50\"", ALCHEMY + "panel_right/lab_remaining label \"Remaining:[43ff3e]1[-]\"");
            notice(screen, "[ff8245]Get Honor x100[-]");

            // The HUD's stamina button: the game's prompt prices a refill, which is an alchemy of stamina.
            const string POWER = ROOT + "panel_main/panel_head/panel_right/sld_power/";
            screen = run("click " + ALCHEMY + "btn_close", "wait 1", "click " + POWER + "btn_add_power", "wait 1");
            // The colour tag's brackets are escaped, and the prompt's message has to contain the
            // tagged 700 figure and a cost of 20.
            Assert.Matches("panel_notice_prompt/lab_message label \"Need \\[fcdb42\\]700\\[-\\][^\"]*cost 20", screen);
            screen = run("click " + ROOT + "ui_notice/root/panel_notice_prompt/btn_ok", "wait 1");
            // Confirming the prompt refills stamina to 120/200 and reports it on the notice board.
            shows(screen, POWER + "lab_power label \"120/200\"");
            notice(screen, "Recover Physical Power");
        }

        [Fact]
        public void shopTabsListTheirGoodsAndBuyInTheirCurrencyWhileTooLittleHonorOrSilverShowsTheGamesPrompt()
        {
            reachHud("sam", "Sam");
            const string SHOP = ROOT + "panel_shop/";
            const string GOODS = SHOP + "goods_view/table/";
            const string PROMPT = ROOT + "ui_notice/root/panel_notice_prompt/";
            string screen = run("click " + ROOT + "panel_main/panel_function/panel/btn_mall", "wait 2");
            shows(screen, GOODS + "shop_goods_000/lab_name label \"Great Lucky Stone\"",
                GOODS + "shop_goods_000/name_price_pack/lab_now_price label \"40\"",
                GOODS + "shop_goods_000/now_price_pack/lab_original_price label \"50\"",
                GOODS + "shop_goods_000/lab_condition_1 label \"P Limit:3/3\"",
                GOODS + "shop_goods_001/name_price_pack/spr_jinbi_2 sprite ui_sprscale_yinbi",
                GOODS + "shop_goods_001/lab_limit label \"2Day\"");
            // The time-limited refresh countdown has to read 00:59:5 followed by any digit, which
            // allows for seconds passing before the print.
            Assert.Matches("time_limited/lab_refresh_time label \"00:59:5\\d\"", screen);

            // The list request keeps the shop busy for 5 seconds; then the first goods, selected, is bought.
            screen = run("wait 4", "click " + SHOP + "btn_buy", "wait 1");
            // Buying the selected first goods uses one of its 3 purchases and its 40 gold: gold
            // goes from 100 to 60 on both the shop and the HUD.
            shows(screen, GOODS + "shop_goods_000/lab_condition_1 label \"P Limit:2/3\"",
                SHOP + "lab_gold label \"60\"",
                ROOT + "panel_main/panel_head/panel_right/sld_gold/lab_gold label \"60\"");

            // The gold, honor and ruin tabs list their own shop types' goods, priced in their own currencies.
            screen = run("wait 4", "click " + SHOP + "tab_functions/btn_tab_gold", "wait 1");
            // On the gold tab the token shown is gold itself, at 60. Lucky Stone costs 10, which
            // takes it from 60 to 50.
            shows(screen, GOODS + "shop_goods_000/lab_name label \"Stamina Potion\"", GOODS + "shop_goods_002/lab_name label \"Lucky Stone\"",
                GOODS + "shop_goods_005/name_price_pack/lab_now_price label \"100\"", SHOP + "have_token/lab_token label \"60\"");
            shows(run("wait 4", "click " + GOODS + "shop_goods_002", "click " + SHOP + "btn_buy", "wait 1"),
                SHOP + "have_token/lab_token label \"50\"", SHOP + "lab_gold label \"50\"");

            screen = run("wait 4", "click " + SHOP + "tab_functions/btn_tab_honor", "wait 1");
            shows(screen, GOODS + "shop_goods_000/lab_name label \"Diamantine\"", GOODS + "shop_goods_000/name_price_pack/spr_jinbi_2 sprite ui_spr_rongyu",
                GOODS + "shop_goods_001/lab_name label \"Emerald\"", SHOP + "have_token/lab_token label \"120\"");
            Assert.DoesNotContain(GOODS + "shop_goods_002", screen);
            // With 120 honor, buying the selected first goods, Diamantine, leaves 20, so it costs
            // 100. The 150-honor Emerald then cannot be bought.
            Assert.Contains(SHOP + "have_token/lab_token label \"20\"", run("wait 4", "click " + SHOP + "btn_buy", "wait 1"));
            // The 150 honor Emerald is too dear: the game's prompt.
            screen = run("wait 4", "click " + GOODS + "shop_goods_001", "click " + SHOP + "btn_buy", "wait 1");
            Assert.Contains(PROMPT + "lab_title label \"Lack of honor\"", screen);
            Assert.Matches("lab_message label \"The item\\s+need 150\\s+honor\\s+\\(currently\\s+has 20", screen);

            // The prompt is closed and three seconds pass before the ruin tab opens. The ruin
            // currency then goes from 150 to 50 on a buy.
            screen = run("click " + PROMPT + "btn_close", "wait 3", "click " + SHOP + "tab_functions/btn_tab_ruin", "wait 1");
            shows(screen, GOODS + "shop_goods_000/lab_name label \"Magic Crystal\"", GOODS + "shop_goods_000/btn_inv/lab_count label \"5\"",
                GOODS + "shop_goods_000/name_price_pack/spr_jinbi_2 sprite ui_spr_yijibi", SHOP + "have_token/lab_token label \"150\"");
            Assert.Contains(SHOP + "have_token/lab_token label \"50\"", run("wait 4", "click " + SHOP + "btn_buy", "wait 1"));

            // The 8000 silver Sapphire is too dear: the game's prompt leads to alchemy.
            run("wait 4", "click " + SHOP + "tab_functions/btn_tab_time_limited", "wait 1");
            // The Sapphire is the time-limited tab's second goods. The silver prompt's ok button
            // leads to alchemy, which shows its 20-gold price.
            screen = run("wait 4", "click " + GOODS + "shop_goods_001", "click " + SHOP + "btn_buy", "wait 1");
            Assert.Contains(PROMPT + "lab_title label \"I want silver coins\"", screen);
            Assert.Contains(PROMPT + "btn_ok/lab_text label \"Alchemy now\"", screen);
            screen = run("click " + PROMPT + "btn_ok", "wait 2");
            Assert.Contains(ROOT + "panel_alchemy/panel_left/lab_price label \"[52a7ff]20[-]\"", screen);
        }
    }
}
