/*
 * Handles clicks on chat link text: splits the link on '|' and, for a "player" link naming anyone
 * other than the hero, opens the player menu for that name.
 */
using UnityEngine;
using MoeOfLegends;
using System;

public class ChatLinkReceiver : MonoBehaviour {
	public ChatPlayerMenuSubPanel chatPlayerMenu;
	
	internal void onLinkClicked(GameObject senderGo) {
		NGUILinkText linkText = senderGo.GetComponent<NGUILinkText>();
		if (linkText != null) {
			string[] contents = linkText.linkText.Split('|');
			if (contents.Length > 1) {
				switch (contents[0]) {
				case "player":
					string playerName = contents[1];
					bool isMyself = playerName.Equals(Util.gameMan.hero.roleName);
					if (!isMyself) {
						chatPlayerMenu.playerName = playerName;
						chatPlayerMenu.show();
					}
					break;
				}
			}
		}
	}
}
