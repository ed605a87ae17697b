/*
 * One entry in the ShootWildPanel list for a challenge team. setup looks up the team's mob party,
 * shows its level, name, reward text and price, picks a frame quality color from the row index and
 * loads the party icon. The price label is recolored whenever a TokenNotify arrives, through the
 * handler registered in initialize and removed in terminate. The challenge button checks hero
 * level and token slot 3 against the price before opening the friend-join battle panel.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using UnityEngine;

public sealed class ShootWildItem : NGUIExtraSubWidget
{
	public NGUIExtraIconButton partyBtn;
	public UILabel nameLab;
	public UILabel rewardLab;
	public UILabel priceLab;
	public NGUIExtraButton challengeBtn;
	private ChallengeTeamConf.Info challengeTeamInfo;
	private MobPartyConf.Info mobPartyInfo;
	private ShootWildPanel parentPanel;

	public void setup(ChallengeTeamConf.Info challengeTeamInfo, ShootWildPanel parentPanel, int idx)
	{
		this.parentPanel = parentPanel; 
		this.challengeTeamInfo = challengeTeamInfo;
		this.mobPartyInfo = Util.confMan.mobPartyConf.getInfoById(challengeTeamInfo.partyId);

		// One NGUI color tag is used when the hero meets the party level and another when below
		// it; [-] closes the tag.
		if (Util.gameMan.hero.level >= mobPartyInfo.level)
			partyBtn.txtLayers[0].text = "[914a27]Lv." + mobPartyInfo.level + "[-]";
		else
			partyBtn.txtLayers[0].text = "[dc2525]Lv." + mobPartyInfo.level + "[-]";

		nameLab.text = mobPartyInfo.name;
		refreshPhysicalPower();
		rewardLab.text = challengeTeamInfo.desc;

		// Quality climbs with the row index and caps at 5: idx 0 gives 2, idx 2 gives 4, idx 3 and
		// later give 5.
		int q = idx + 2;
		if (q > 5)
		{
			q = 5;
		}
		partyBtn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)(q));

		Util.resMan.loadResource("prefabs/icons/" + mobPartyInfo.iconFilename,
		                         mobPartyInfo.iconFilename.Replace(".unity3d", string.Empty),
		                         typeof(UIAtlas),
		                         0,
		                         new ResourceMan.LoadingCallback(Util.onUISpriteLoaded),
		                         new Util.UISpriteLoadedUserData(partyBtn.contentSpr, mobPartyInfo.iconSpriteName),
		                         "Icon",
		                         false,
		                         false);
		
    }

    public void enableBtnChallenge(bool isEnable)
    {
        challengeBtn.Enable = isEnable;
    }

	protected override void starting()
	{
		base.starting();
	}

	private void refreshPhysicalPower()
	{
		// Same two color tags as the level label, chosen by whether token slot 3 covers the price;
		// a price of 6 with a balance of 6 takes the first.
		if (Util.gameMan.tokens.values[3] >= challengeTeamInfo.price)
		{
			priceLab.text = "[914a27]" + challengeTeamInfo.price.ToString() + "[-]";
		}
		else
		{
			priceLab.text = "[dc2525]" + challengeTeamInfo.price.ToString() + "[-]";
		}
	}

	private void onBtnChallengeClicked(NGUIExtraControl sender)
	{
		// Level is checked before balance, and either failure returns before any panel opens.
		if (Util.gameMan.hero.level < mobPartyInfo.level)
		{
			Util.nguiExtraMan.uiNotice.showNotice(Util._("Need higher hero level"), Color.clear, Color.clear);
			return;
		}
		if (Util.gameMan.tokens.values[3] < challengeTeamInfo.price)
		{
			Util.gameMan.tokens.onNoMorePhysicalPower();
			return;
		}
		
		FriendJoinBattlePanel friendDlg = Util.nguiExtraMan.showWidget("UI/panel_friend_join_battle",
		                                                                                      "panel_friend_join_battle",
		                                                                                      null,
		                                                                                      0) as FriendJoinBattlePanel;

		// The battle panel receives this team, its party and the parent panel's GameObject, and
		// its invite button is hidden for this flow.
		friendDlg.setup(challengeTeamInfo, mobPartyInfo, parentPanel.CachedGo);
		friendDlg.inviteFriendBtn.CachedGo.SetActive(false);
	}

	protected override void initialize()
	{
		base.initialize();
		registerNetworkMessage();
	}

	protected override void terminate()
	{
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage()
	{
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
	}

	private bool onTokenNotify(byte majorId, int minorId, object msg)
	{
		TokenNotify notify = msg as TokenNotify;
		
		if (notify != null)
		{
			// Any token change can alter affordability, so the price color is recomputed without
			// reading the notify content; true is returned even for a corrupt message.
			refreshPhysicalPower();
		}
		else
		{
			Debug.LogError("Receive corrupted TokenNotify.");
		}
		
		return true;
	}
};
