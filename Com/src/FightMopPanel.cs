/*
 * Shows the victory reward for one mob party. setup stores the party info and loads the victory
 * effect. 1.5 s after the effect has fully loaded, onFXFinished calls showChallengeReward, which
 * counts the coin and EXP rewards up from zero, animates the EXP bar and then shows the close
 * button. Closing destroys the panel, and terminate queues the treasure cards panel to open
 * afterwards. setup must be called before the effect finishes, because showChallengeReward reads
 * the stored party info.
 */
using System;
using UnityEngine;
using MoeOfLegends;

public sealed class FightMopPanel : NGUIExtraWidget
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

	// Local instances
	private MobPartyConf.Info mobPartyInfo;

	/*
	** Methods
	*/
	public void setup(MobPartyConf.Info mobPartyInfo)
	{
		// The party info is kept for showChallengeReward, which runs later through the delayed
		// Invoke.
		this.mobPartyInfo = mobPartyInfo;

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
				// This panel uses render queue 3100, while the defeat panel uses 2900.
				crq.renderQueue = 3100;

				// The method is found by its name string, and only after the asset has fully
				// loaded.
				Invoke("onFXFinished", 1.5f);
			}
		});
	}

	protected override void initialize()
	{
		base.initialize();

		// Get items.
		if (closeBtn == null)
		{
			closeBtn = getChildControl<NGUIExtraButton>("btn_finish");
		}

		// Add callbacks.
		closeBtn.clickCallbacks.Add(onBtnCloseClicked);
	}

	protected override void starting()
	{
		base.starting();
	}

	internal override void closing()
	{
		base.closing();
	}

	protected override void terminate()
	{
		// The treasure cards panel is queued under its own name, and the lambda shows it when the
		// queue gets to it.
		Util.nguiExtraMan.queueWidget("panel_treasure_cards", () => 
		{
			Util.nguiExtraMan.showWidget("UI/panel_treasure_cards", "panel_treasure_cards", "FunctionWidget", 2);
		});

		base.terminate();
	}

	internal override void pushing(bool isIn, float delay)
	{
		base.pushing(isIn, delay);
	}

	internal override void popping(bool isIn, float delay)
	{
		base.popping(isIn, delay);
	}

	/*
	** Private Methods
	*/
	private void onFXFinished()
	{
		showChallengeReward();
	}

	private void showChallengeReward()
	{
		// Show challenge reward.
		rewardGo.SetActive(true);
		// Each counter is reset to 0 first, so the 3 s animation always starts from zero.
		rewardTokenAnimLabs[0].setValue(0);
		rewardTokenAnimLabs[0].setAnimTargetValue(mobPartyInfo.gainSilverCoins, 3.0f);
		rewardTokenAnimLabs[1].setValue(0);
		rewardTokenAnimLabs[1].setAnimTargetValue(mobPartyInfo.gainEXP, 3.0f);
		MobLevelupConf.Info mobLevelupInfo = Util.confMan.mobLevelupConf.getInfoByLevel(Util.gameMan.hero.level);
		expAnimSld.slider.value = 0;
		// The cast to float avoids integer division. For example, with 150 EXP and a requireEXP of
		// 600 the bar animates to 0.25 and the label below reads 450.
		expAnimSld.setAnimTargetValue((float)Util.gameMan.tokens.values[(int)MOLTokens.TokenType.EXP] / mobLevelupInfo.requireEXP, 3.0f);
		toNextLvExpLab.text = (mobLevelupInfo.requireEXP - Util.gameMan.tokens.values[(int)MOLTokens.TokenType.EXP]).ToString();

		// The close button appears only after the reward animations have been started.
		closeBtn.CachedGo.SetActive(true);
	}

	private void destroyThis()
	{
		Util.nguiExtraMan.destroyWidget(this);
	}

	private void onBtnCloseClicked(NGUIExtraControl sender)
	{
		destroyThis();
	}
}
