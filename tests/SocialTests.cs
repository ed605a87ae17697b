using System.Collections.Generic;
using Xunit;

namespace Tests
{
    /// Social jobs (issue 20): chat, friends, invitations, sharing, mail, GM feedback, inspecting
    /// players, driven from the main HUD by typed commands.
    public class SocialTests : TestGame
    {
        private const string CHAT = ROOT + "panel_chat/";
        private readonly List<string> requests = new List<string>();

        public SocialTests()
        {
            server.log = line => { lock (requests) requests.Add(line); };
        }

        private int sent(string requestClass)
        {
            lock (requests) return requests.FindAll(l => l.Contains("<- " + requestClass + " ")).Count;
        }

        [Fact]
        public void chatLineComesBackOnTheChatScreenAndTheHudAndANameOpensPrivateChat()
        {
            reachHud("carol", "Carol");
            run("click " + ROOT + "panel_main/panel_chat/panel/btn_chat", "wait 1");

            // An empty line is not sent.
            run("click " + CHAT + "btn_send", "wait 1");
            Assert.Equal(0, sent("ChatSendRequest"));

            string screen = run("type " + CHAT + "txt_input Hello all", "click " + CHAT + "btn_send", "wait 1");
            Assert.Contains(CHAT + "html_message/lab_html label \"[W]Bob say: Anyone for the arena?\n[W]Carol say: Hello all\"", screen);
            Assert.Contains(ROOT + "panel_main/panel_chat/panel/html_message/lab_html label \"[W]Carol say: Hello all\"", screen);
            Assert.Contains(ROOT + "panel_speaker/html_message/lab_html label \"The world boss wakes at 20:00.\"", screen);

            // Bob's name is a link: it opens the player menu, whose private chat aims the next line at him.
            run("click " + CHAT + "html_message/link_0", "click " + CHAT + "panel_player_menu/btn_private_chat",
                "type " + CHAT + "txt_input See you there", "click " + CHAT + "btn_send", "wait 1");
            screen = run();
            Assert.Contains(CHAT + "lab_target label \"[ffd629]Bob:[-] \"", screen);
            Assert.Contains(ROOT + "panel_main/panel_chat/panel/html_message/lab_html label \"[P]Carol say to Bob: See you there\"", screen);
        }
    }
}
