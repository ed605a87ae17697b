/*
 * Runs the victory screen. starting calls begin, which loads the victory effect; 1.5 s after it
 * has fully loaded, onFXFinished shows the background and reports the win to the foreground fight
 * scene. In a fight that is not a challenge, the close button appears at once. A challenge waits
 * for the server's exploit notification, which lights the earned stars; two seconds later
 * showChallengeReward animates the rewards from the mob party config, or destroys the panel when
 * there is no party. The message callback is registered in initialize and removed in terminate, so
 * it lasts exactly as long as the panel.
 */
using System;
using UnityEngine;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class FightWinPanel : NGUIExtraWidget
{
	/*
	** Fields
	*/
	public GameObject backgroundGo;

	public GameObject exploitGo;

	public GameObject[] exploitStarGos;

	public GameObject[] exploitStarFXGos;

	public GameObject rewardGo;

	public NGUIExtraAnimNumLabel[] rewardTokenAnimLabs;

	public NGUIExtraSlider expAnimSld;

	public UILabel toNextLvExpLab;

	public NGUIExtraButton closeBtn;

	/*
	** Methods
	*/
	public void begin()
	{
		// Import root game object.
		UIAnchor ancherCenter = getChildControl<UIAnchor>("ancher_center");

		// Load fx.
		Util.resMan.loadResource("prefabs/fx/ui_fight_fx.unity3d", "fx_zhandoushengli", typeof(GameObject), 0, (homingUrl, asset, url, objectName, type, version, userData, resGroup, progress, error) => {
			if (asset != null && progress >= 1.0f)
			{
				GameObject go = UnityEngine.Object.Instantiate(asset) as GameObject;
				go.transform.parent = ancherCenter.transform;
				go.transform.localPosition = Vector3.zero;
				go.transform.localScale = Vector3.one;

				ChangeRenderQueue crq = go.AddComponent<ChangeRenderQueue>();
				crq.renderQueue = 3100;

				Invoke("onFXFinished", 1.5f);
			}
		});
	}

	/// <summary>
	/// Shakes the UI camera for 0.3 s by 0.2 on x and y and turns on the first star effect. The two
	/// methods below differ only in the star index.
	/// </summary>
	public void showExploitStar0FX()
	{
		Go.to(Util.nguiExtraMan.uiCamera.transform, 0.3f, new GoTweenConfig().shake(new Vector3(0.2f, 0.2f, 0), GoShakeType.Position).setEaseType(GoEaseType.ClampedLinear));
		this.exploitStarFXGos[0].SetActive(true);
	}

	public void showExploitStar1FX()
	{
		Go.to(Util.nguiExtraMan.uiCamera.transform, 0.3f, new GoTweenConfig().shake(new Vector3(0.2f, 0.2f, 0), GoShakeType.Position).setEaseType(GoEaseType.ClampedLinear));
		this.exploitStarFXGos[1].SetActive(true);
	}

	public void showExploitStar2FX()
	{
		Go.to(Util.nguiExtraMan.uiCamera.transform, 0.3f, new GoTweenConfig().shake(new Vector3(0.2f, 0.2f, 0), GoShakeType.Position).setEaseType(GoEaseType.ClampedLinear));
		this.exploitStarFXGos[2].SetActive(true);
	}

	protected override void starting()
	{
		base.starting();

		begin();
	}

	internal override void closing()
	{
		// The scene-changing object is turned on before the base closing, as in the defeat panel.
		Util.gameMan.loadingPanel.sceneChangingGo.SetActive(true);

		base.closing();
	}

	/*
	** Private Methods
	*/
	private void onFXFinished()
	{
		// Contiue background fight.
		backgroundGo.SetActive(true);

		// Foregroud is a fight scene.
		if (Util.sceneMan.CurrentScenes[0].SceneType == SceneMan.SceneType.Fight2)
		{
			FightScene2 scene = Util.sceneMan.CurrentScenes[0].scene as FightScene2;
			// Passing true reports the fight as won.
			scene.sendEndRequest(true);

			// Finished when not challenge reason mode.
			if (scene.FightBeginNotify.Info.FightReason != FightReason2.CHALLENGE)
			{
				// In a challenge fight the close button stays hidden until showChallengeReward
				// shows it.
				closeBtn.CachedGo.SetActive(true);
			}
		}

		// Else go back to normal state.
		else
		{
			// Without a foreground fight scene there is nothing to report, so the panel removes
			// itself after 0.5 s.
			Invoke("destroyThis", 0.5f);
		}
	}

	private void showExploit(ChallengeExploitInfo exploitInfo)
	{
		// Show exploit.
		exploitGo.SetActive(true);
		// Stars 0 to Star-1 are lit, so a Star of 2 lights the first two. Star must not be larger
		// than the length of exploitStarGos.
		for (int i = 0; i < exploitInfo.Star; ++i)
		{
			exploitStarGos[i].SetActive(true);
		}

		// Show challenge reward after two seconds.
		Invoke("showChallengeReward", 2.0f);
	}

	private void showChallengeReward()
	{
		// Show challenge reward.
		if (Util.sceneMan.CurrentScenes[0].SceneType == SceneMan.SceneType.Fight2)
		{
			FightScene2 scene = Util.sceneMan.CurrentScenes[0].scene as FightScene2;
			// A mob party code of 0 skips the reward display and falls through to the delayed
			// destroy.
			if (scene.FightBeginNotify.Info.MobPartyCode != 0)
			{
				MobPartyConf.Info info = Util.confMan.mobPartyConf.getInfoById(scene.FightBeginNotify.Info.MobPartyCode);

				rewardGo.SetActive(true);
				rewardTokenAnimLabs[0].setValue(0);
				rewardTokenAnimLabs[0].setAnimTargetValue(info.gainSilverCoins, 3.0f);
				rewardTokenAnimLabs[1].setValue(0);
				rewardTokenAnimLabs[1].setAnimTargetValue(info.gainEXP, 3.0f);
				MobLevelupConf.Info mobLevelupInfo = Util.confMan.mobLevelupConf.getInfoByLevel(Util.gameMan.hero.level);
				expAnimSld.slider.value = 0;
				// The fill is the current EXP divided by the EXP the hero's level requires, using
				// float division, the same formula as in FightMopPanel.
				expAnimSld.setAnimTargetValue((float)Util.gameMan.tokens.values[(int)MOLTokens.TokenType.EXP] / mobLevelupInfo.requireEXP, 3.0f);
				toNextLvExpLab.text = (mobLevelupInfo.requireEXP - Util.gameMan.tokens.values[(int)MOLTokens.TokenType.EXP]).ToString();

				closeBtn.CachedGo.SetActive(true);

				return;
			}
		}

		Invoke("destroyThis", 0.5f);
	}

	private void destroyThis()
	{
		Util.nguiExtraMan.destroyWidget(this);
	}

	private void onBtnCloseClicked(NGUIExtraControl sender)
	{
		destroyThis();
		showMopPanel();
	}

	/*
	** Private static Methods
	*/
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
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_EXPLOIT_NTF, this.onChallengeExploitNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ChallengeExploitNotify>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		// This guard lets teardown finish quietly when the game manager or its message manager has
		// already gone.
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_EXPLOIT_NTF, this.onChallengeExploitNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ChallengeExploitNotify>().deserialize, true);
	}

	internal bool onChallengeExploitNotify(byte majorId, int minorId, object msg)
	{
		ChallengeExploitNotify notify = msg as ChallengeExploitNotify;
		// Only the first exploit entry is used. A null or empty list is just logged, and no stars
		// or rewards follow.
		if (notify != null && notify.Exploits != null && notify.Exploits.Count > 0)
		{
			ChallengeExploitInfo exploitInfo = notify.Exploits[0];
			showExploit(exploitInfo);
		}
		else
		{
			Debug.LogError("Receive an interrupted ChallengeExploitNotify message.");
		}

		return true;
	}

	private static void showMopPanel()
	{
		// Opens the treasure cards panel directly, with 0 as the last argument, where
		// FightMopPanel queues it with 2.
		Util.nguiExtraMan.showWidget("UI/panel_treasure_cards", "panel_treasure_cards", "FunctionWidget", 0);
	}
}
