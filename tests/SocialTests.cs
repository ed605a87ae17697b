/*
 * Checks chat, friends, invitations, sharing rewards, mail, GM feedback and player profiles
 * through typed commands, checking both the printed screen and the requests the local server
 * logged. The constructor hooks server.log so that every logged line is collected in requests, and
 * sent counts the lines for one request id. The friend-operation answer file is read at
 * construction and written back in Dispose, so a test that replaces it with a refusal leaves the
 * next test the original answer. flat joins labels that were printed across several lines so long
 * messages can be matched in one piece.
 */
using System.Collections.Generic;
using System.IO;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using Player;
using Xunit;

namespace Tests
{
    /// Social jobs: chat, friends, invitations, sharing, mail, GM feedback, inspecting
    /// players, driven from the main HUD by typed commands.
    public class SocialTests : TestGame
    {
        private const string CHAT = ROOT + "panel_chat/";
        private const string FRIEND = ROOT + "panel_friend/";
        private const string PROMPT = ROOT + "ui_notice/root/panel_notice_prompt/";
        private const string OBSERVE = ROOT + "panel_observe_friend_info/";
        private const string INV = FRIEND + "invitation/invitation_panel/";
        private const string SOCIAL = ROOT + "panel_social_contact/";
        private const string MAIL = ROOT + "panel_mail/";
        private const string GM = ROOT + "panel_gm/";
        private const string HUD_CHAT = ROOT + "panel_main/panel_chat/panel/btn_chat";
        private const string HUD_FRIENDS = ROOT + "panel_main/panel_function/panel/btn_friends";
        /// <summary>
        /// Every line the server logs, in arrival order; it is never cleared, so counts cover the
        /// whole test, including requests made while reaching the HUD.
        /// </summary>
        private readonly List<string> requests = new List<string>();

        /// The server's answer to a friend operation: the test makes it a refusal, then puts it back.
        private string refusal { get { return Path.Combine(server.dataDir, "FriendOperationResponse.json"); } }
        /// <summary>
        /// The file's text as it was before the test ran.
        /// </summary>
        private readonly string answer;

        public SocialTests()
        {
            // The log may be written while the test reads the list, so adding and counting both
            // lock the same list.
            server.log = line => { lock (requests) requests.Add(line); };
            // Read before any test body runs, so what Dispose writes back is never a refusal a
            // test put there.
            answer = File.ReadAllText(refusal);
        }

        public override void Dispose()
        {
            // xUnit builds a new instance for each test and disposes it afterwards, so the file is
            // put back before the next test.
            base.Dispose();
            File.WriteAllText(refusal, answer);
        }

        /// Reaches the HUD with a new role (named as the account, capitalised), then taps each path
        /// in turn, giving the game two seconds after each.
        private string fromHud(string account, params string[] taps)
        {
            // The account gives the role name with its first letter capitalised, so "iris" plays
            // as "Iris"; an empty account cannot be used, because the first character is read.
            reachHud(account, char.ToUpper(account[0]) + account.Substring(1));
            // The chat screen opens the town guide's Settings step, whose dark boards catch other taps for eight seconds.
            foreach (string path in taps) run("click " + path, path == HUD_CHAT ? "wait 10" : "wait 2");
            // Called with no commands, run only prints the current screen.
            return run();
        }

        /// How many of these requests the server received.
        private int sent(GameServerMinorId request)
        {
            // Enum member names print as themselves, so the match is "<- CHAT_SEND_REQ [", and the
            // bracket stops a name from also matching a longer name it begins.
            lock (requests) return requests.FindAll(l => l.Contains("<- " + request + " [")).Count;
        }

        [Fact]
        public void chatLineComesBackOnTheChatScreenAndTheHudAndANameOpensPrivateChat()
        {
            fromHud("carol", HUD_CHAT);

            // An empty line is not sent.
            run("click " + CHAT + "btn_send", "wait 1");
            Assert.Equal(0, sent(GameServerMinorId.CHAT_SEND_REQ));

            string screen = run("type " + CHAT + "txt_input Hello all", "click " + CHAT + "btn_send", "wait 1");
            Assert.Equal(1, sent(GameServerMinorId.CHAT_SEND_REQ));
            // The chat label holds Bob's earlier line before Carol's, so her message is added
            // after the history rather than replacing it.
            Assert.Contains(CHAT + "html_message/lab_html label \"[W]Bob say: Anyone for the arena? [W]Carol say: Hello all\"", flat(screen));
            Assert.Contains(ROOT + "panel_main/panel_chat/panel/html_message/lab_html label \"[W]Carol say: Hello all\"", screen);
            Assert.Contains(ROOT + "panel_speaker/html_message/lab_html label \"The world boss wakes at 20:00.\"", screen);

            // Bob's name is a link: it opens the player menu, whose private chat aims the next line at him.
            run("click " + CHAT + "html_message/link_0", "click " + CHAT + "panel_player_menu/btn_private_chat",
                "type " + CHAT + "txt_input See you there", "click " + CHAT + "btn_send", "wait 1");
            screen = run();
            // The private-chat target label shows Bob, and the line after it is tagged [P], not
            // the world tag [W].
            Assert.Contains(CHAT + "lab_target label \"[ffd629]Bob:[-] \"", screen);
            Assert.Contains(ROOT + "panel_main/panel_chat/panel/html_message/lab_html label \"[P]Carol say to Bob: See you there\"", screen);

            // The menu's other choice asks to add him as a friend.
            screen = run("click " + CHAT + "html_message/link_0", "click " + CHAT + "panel_player_menu/btn_add_friend", "wait 1");
            // One friend operation so far, which was this add; the count is the request, while the
            // text is the game's answer.
            Assert.Equal(1, sent(GameServerMinorId.FRIEND_OPERATION_REQ));
            Assert.Contains("Add friend succeed", flat(screen));
        }
    
        [Fact]
        public void feedbackToTheGmIsAcknowledgedAndAnEmptyOneIsNot()
        {
            string screen = fromHud("iris", HUD_CHAT, CHAT + "tab_functions/btn_tab_gm");
            // The GM screen opens on the Bug Report topic.
            Assert.Contains(GM + "lab_topic label \"Bug Report\"", screen);
            // A mail's attachment waits, so the mail tab is marked.
            Assert.Contains(GM + "tab_functions/btn_tab_3_mail/spr_mark", screen);

            screen = run("click " + GM + "btn_send_report", "wait 1");
            // With nothing typed, sending gets no acknowledgement.
            Assert.DoesNotContain("feedback soon", flat(screen));

            // The suggestion button switches the topic before the text is typed, and a successful
            // send clears the input.
            screen = run("click " + GM + "btn_suggestion_report", "type " + GM + "txt_input More pets please", "click " + GM + "btn_send_report", "wait 1");
            Assert.Contains(GM + "lab_topic label \"Suggestion Report\"", screen);
            Assert.Contains("Your quest is send,we will get you feedback soon", flat(screen));
            Assert.Contains(GM + "txt_input input \"\"", screen);
        }

        [Fact]
        public void friendsListStaminaGiftsAddRemoveUnblockAndTheVipPromptAtTheLimit()
        {
            // Bob is the first row of the list.
            const string BOB = FRIEND + "friend/friend_list/friend_item_0/";
            // A player who added this role shows as the HUD's friend notice, which opens the friends.
            reachHud("dora", "Dora");
            // push sends the client a notify from the server's data; the wait before the check
            // gives it time to arrive.
            server.push("FriendAddedNotify");
            Assert.Contains(ROOT + "panel_main/panel_notice/panel/grid/btn_notice_FRIEND/spr_icon sprite ui_spr_haoyou", run("wait 2"));
            string screen = run("click " + ROOT + "panel_main/panel_notice/panel/grid/btn_notice_FRIEND", "wait 2");
            Assert.Contains(BOB + "lab_name label \"Bob\"", screen);
            // The second friend's send button is already disabled.
            Assert.Contains(FRIEND + "friend/friend_list/friend_item_1/btn_send_phy [button disabled]", screen);
            // Only the current count is matched, not the limit after the slash.
            Assert.Contains(FRIEND + "lab_friend_limit label \"[904a27]Friend Limit: 2/", screen);

            // Stamina gifts need level 11; the new role is level 1.
            screen = run("click " + BOB + "btn_send_phy", "wait 1");
            Assert.Contains("Give power minimum need 11 level", flat(screen));
            Assert.Equal(0, sent(GameServerMinorId.FRIEND_SEND_PHYSICAL_POWER_REQ));

            // At level 20 a gift goes to Bob, and his gift is drawn: the stamina comes with its notice.
            server.push("HeroNotify:HeroNotify_level20", "HeroInfoNotify:HeroInfoNotify_level20");
            // The two notifies raise the role to level 20, which brings up the level-up panel; it
            // is dismissed before the friend list is tapped again.
            run("wait 2", "click " + ROOT + "panel_summoner_upgrade/btn_exit_continue", "wait 1");
            screen = run("click " + BOB + "btn_send_phy", "wait 1");
            Assert.Contains("Send success", flat(screen));
            shows(screen, BOB + "btn_send_phy [button disabled]", BOB + "btn_send_phy/lab_send_phy label \"can not Send\"",
                FRIEND + "lab_give_limit label \"[904a27]Give Limit:[-] [f46b54]1/20[-]\"");
            screen = run("click " + BOB + "btn_receive_phy", "wait 1");
            Assert.Contains("Receive success", flat(screen));
            Assert.Contains("Send Physical Power 10. Package postal!", flat(screen));
            // Receiving marks Bob's row as received and raises the receive count to 1 of 20.
            shows(screen, BOB + "btn_receive_phy/lab_receive_phy label \"received\"", FRIEND + "lab_receive_limit label \"[904a27]Receive Limit:[-] [7aed67]1/20[-]\"");

            run("click " + FRIEND + "tab_functions/btn_tab_suggest", "wait 1");
            screen = run("click " + FRIEND + "suggest_friend_panel/suggest_friend_list/suggest_friend_1/btn_add_friend", "wait 1");
            Assert.Contains("Add friend succeed", flat(screen));
            screen = run("click " + FRIEND + "tab_functions/btn_tab_friends", "wait 1");
            Assert.Contains(FRIEND + "friend/friend_list/friend_item_1/lab_name label \"Erin\"", screen);
            // Adding Erin from the suggestions puts her in the second row and raises the count
            // from 2 to 3.
            Assert.Contains(FRIEND + "lab_friend_limit label \"[904a27]Friend Limit: 3/", screen);

            // Removed again from her profile, once the prompt is accepted.
            screen = run("click " + FRIEND + "friend/friend_list/friend_item_1/btn_player_info", "wait 1", "click " + OBSERVE + "btn_remove", "wait 1");
            Assert.Contains(PROMPT + "lab_message label \"Really want to and friends say goodbye?\"", flat(screen));
            screen = run("click " + PROMPT + "btn_ok", "wait 1");
            // With Erin gone, Dave moves up to the second row and the count drops back to 2.
            Assert.Contains(FRIEND + "friend/friend_list/friend_item_1/lab_name label \"Dave\"", screen);
            Assert.Contains(FRIEND + "lab_friend_limit label \"[904a27]Friend Limit: 2/", screen);

            // A blocked player found by name is unblocked before the add, once the prompt is accepted.
            run("click " + FRIEND + "tab_functions/btn_tab_suggest", "wait 1", "click " + FRIEND + "btn_search", "wait 1");
            // The search opens an input notice, and the typed name goes to it.
            screen = run("type " + ROOT + "ui_notice/root/panel_notice_input/input_text Gary", "click " + ROOT + "ui_notice/root/panel_notice_input/btn_ok", "wait 1");
            Assert.Contains(PROMPT + "lab_message label \"Add will remove the normal\"", flat(screen));
            run("click " + PROMPT + "btn_ok", "wait 1");
            // Counted from the start of the test, so this total covers every friend operation
            // above as well as the unblock and add.
            Assert.Equal(4, sent(GameServerMinorId.FRIEND_OPERATION_REQ));

            // At the limit the server refuses an add (its answer from the data file): the prompt offers the next VIP level, whose view opens on OK.
            File.WriteAllText(refusal, "{\"ErrorCode\": \"NO_MORE_SOAP\"}");
            screen = run("click " + FRIEND + "suggest_friend_panel/suggest_friend_list/suggest_friend_0/btn_add_friend", "wait 1");
            Assert.Contains(PROMPT + "lab_message label \"I'm sorry, today you friend count has run out, immediately recharge VIP", flat(screen));
            run("click " + PROMPT + "btn_ok", "wait 1");
            // OK on the VIP prompt must leave the VIP panel in the scene.
            Assert.NotNull(Commands.find(ROOT + "panel_vip"));
        }

        [Fact]
        public void inspectAFriendAndSendFlowersOnceThenASuggestedPlayer()
        {
            string screen = fromHud("erik", HUD_FRIENDS, FRIEND + "friend/friend_list/friend_item_0/btn_player_info");
            Assert.Contains(OBSERVE + "lab_name label \"Bob\"", screen);
            // The profile shows Bob's combat value and pet details from the server's data.
            Assert.Contains(OBSERVE + "lab_cs label \"1520\"", screen);
            Assert.Contains(OBSERVE + "btn_pet0/lab_text label \"3\"", screen);

            // The second flower is chosen and a blessing typed before sending; on success the
            // panel closes.
            screen = run("click " + OBSERVE + "btn_send_flower", "wait 1", "click " + ROOT + "panel_send_flower/btn_flower2",
                "type " + ROOT + "panel_send_flower/txt_bless Nice fight", "click " + ROOT + "panel_send_flower/btn_send", "wait 1");
            Assert.Contains("To send flowers are complete", flat(screen));
            Assert.DoesNotContain("panel_send_flower", screen);
            Assert.Equal(1, sent(GameServerMinorId.PLAYER_SEND_FLOWER_REQ));

            // Flowers go out once a day.
            screen = run("click " + FRIEND + "friend/friend_list/friend_item_0/btn_player_info", "wait 1", "click " + OBSERVE + "btn_send_flower", "wait 1");
            Assert.Contains("You already send flowers", flat(screen));
            // The second attempt is stopped before the flower panel opens.
            Assert.DoesNotContain("panel_send_flower", screen);

            screen = run("click " + OBSERVE + "btn_close", "click " + FRIEND + "tab_functions/btn_tab_suggest", "wait 1",
                "click " + FRIEND + "suggest_friend_panel/suggest_friend_list/suggest_friend_0/btn_player_info", "wait 1");
            // A suggested player who is not a friend opens a different profile panel.
            Assert.Contains(ROOT + "panel_observe_player_info/lab_name label \"Frank\"", screen);
            Assert.Contains(ROOT + "panel_observe_player_info/btn_pet1/lab_name label \"Knight\"", screen);
        }

        [Fact]
        public void invitationCodeBindsThenAMilestoneRewardIsTakenAndAnInviteeRemoved()
        {
            string screen = fromHud("fred", HUD_FRIENDS, FRIEND + "tab_functions/btn_tab_invitation");
            // The code, the invited count of 2 of 30, a reward that can be taken and a disabled
            // second one all come from the invitation info.
            shows(screen, INV + "lab_left_bottom_code_value label \"LOOPBACK\"", INV + "lab_friend_bottom_desc label \"Invite friends maximum 2/30\"",
                INV + "btn_get/lab_text label \"Get Reward\"", INV + "reward_scroll_view/through_friend_reward_info_template/btn_get_panel/lab_text label \"Can Get\"",
                INV + "reward_scroll_view/through_friend_reward_info_template#2/btn_get_panel [button disabled]");

            // Without a typed code the bind request is never sent.
            screen = run("click " + INV + "btn_get", "wait 1");
            Assert.Contains("Please enter the content", flat(screen));
            Assert.Equal(0, sent(GameServerMinorId.PLAYER_INVITATION_BIND_REQ));

            screen = run("type " + INV + "txt_input AB12CD", "click " + INV + "btn_get", "wait 1");
            Assert.Contains("player invitation bind response!", flat(screen));

            // Taking the first milestone reward brings silver to 6000.
            screen = run("click " + INV + "reward_scroll_view/through_friend_reward_info_template/btn_get_panel", "wait 1");
            Assert.Contains("lab_silver label \"6000\"", screen);

            // The #2 suffix picks the second invitee row, which has the same name as the first;
            // the row is selected before removal.
            run("click " + INV + "right_scroll_bar/reward_scroll_view/btn_friend_template#2/spr_beijing", "click " + INV + "right_scroll_bar/btn_remove", "wait 1");
            Assert.Equal(1, sent(GameServerMinorId.PLAYER_INVITATION_REMOVE_REQ));
            // Counted over the whole test, so every info request since the tab opened is included.
            Assert.Equal(4, sent(GameServerMinorId.PLAYER_INVITATION_INFO_REQ));
        }

        [Fact]
        public void theSocialTabShowsTheSharingRewards()
        {
            string screen = fromHud("gwen", HUD_FRIENDS, FRIEND + "tab_functions/btn_tab_social");
            shows(screen, SOCIAL + "item_wechat/btn_reward_slot_1/lab_name label \"Silver Coins\"",
                SOCIAL + "item_wechat/btn_reward_slot_1/lab_count label \"2000\"",
                SOCIAL + "item_weibo/btn_reward_slot_2/lab_name label \"Ruby\"", SOCIAL + "item_weibo/btn_reward_slot_2/lab_count label \"\"");

            // Its Friends tab goes back to the friend list.
            screen = run("click " + SOCIAL + "tab_functions/btn_tab_friends", "wait 2");
            Assert.DoesNotContain(SOCIAL, screen);
            Assert.Contains(FRIEND + "friend/friend_list/friend_item_0/lab_name label \"Bob\"", screen);
        }

        [Fact]
        public void mailListReadTakeTheAttachmentThenDelete()
        {
            string screen = fromHud("hugo", HUD_CHAT, CHAT + "tab_functions/btn_tab_mail");
            shows(screen, MAIL + "mails/btn_mail0/lab_title label \"Welcome gift\"", MAIL + "mails/btn_mail2/lab_title label \"Maintenance\"",
                MAIL + "lab_page label \"1/1\"", MAIL + "content/lab_content label \"Three stamina potions for your first steps.\"",
                MAIL + "content/attachments/btn_att0/lab_count label \"3\"");

            // A mail whose attachment is still there is not deleted.
            screen = run("click " + MAIL + "mails/btn_mail0/tog_select", "click " + MAIL + "btn_delete", "wait 1");
            Assert.Contains("You have attachment in the mail", flat(screen));
            Assert.Equal(0, sent(GameServerMinorId.MAIL_DELETE_REQ));

            screen = run("click " + MAIL + "content/btn_receive", "wait 1");
            Assert.Equal(1, sent(GameServerMinorId.INVENTORY_MOVE_REQ));
            // The receive request moves the attachment into the bag, after which the attachment
            // count is empty and the receive button is gone.
            Assert.Contains(MAIL + "content/attachments/btn_att0/lab_count label \"\"", screen);
            Assert.DoesNotContain(MAIL + "content/btn_receive", screen);
            // The bag holds five entries with this item code after the move.
            Assert.Equal(5, Util.gameMan.storage.findInventory(MOLStorage.SlotType.BAG, inv => inv.InvCode == 14000001).Count);

            screen = run("click " + MAIL + "mails/btn_mail2", "wait 1");
            Assert.Contains(MAIL + "content/lab_content label \"The servers rest on Thursday from 2:00 to 4:00.\"", screen);
            // The selected mail, its attachment taken, is deleted and the page asked for again.
            run("click " + MAIL + "btn_delete", "wait 1");
            Assert.Equal(1, sent(GameServerMinorId.MAIL_DELETE_REQ));
            // Two list requests: one when the mail tab opened and one after the deletion.
            Assert.Equal(2, sent(GameServerMinorId.MAIL_GET_LIST_REQ));
        }

        private static void shows(string screen, params string[] lines)
        {
            // Same check as the one in the smithy tests: every line must appear, in any order.
            foreach (string line in lines) Assert.Contains(line, screen);
        }

        /// The screen with the line breaks inside labels made spaces, one widget a line.
        private static string flat(string screen)
        {
            // Escaped and real line breaks both become spaces, then each " UI Root" gets its line
            // break back, so "Send\nsuccess" inside a label reads as "Send success" while separate
            // widgets stay on separate lines.
            return screen.Replace("\\n", " ").Replace("\n", " ").Replace(" UI Root", "\nUI Root");
        }
    }
}
