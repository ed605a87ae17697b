/*
 * Sub-panel that, when it starts, fills its labels with the player's combat score, currency and
 * point balances, physical power, experience and level. It reads token values by type and takes
 * the experience goal from the level table. initialize first resolves any label not set in the
 * inspector by child name, so starting must run after it.
 */
using Org.ValvoLix.Roc;

using UnityEngine;

using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using TokenType = MOLTokens.TokenType;

public sealed class SummonerArributePanel : NGUIExtraSubWidget
{
	public UILabel totalFight;
	public UILabel totalCoin;
	public UILabel totalGolden;
	public UILabel totalHonour;
	public UILabel totalHistoricalCoin;
	public UILabel totalScore;
	public UILabel totalPhyicalPower;
	public UILabel expLab;
	public UILabel levelLab;
	public UISlider expSld;
	protected override void initialize()
	{
		base.initialize();
		if(totalFight == null)
		{
			totalFight = getChildControl<UILabel>("lab_fight_value");
		}
		
		if(totalCoin == null)
		{
			totalCoin = getChildControl<UILabel>("lab_coin_value");
		}
		
		if(totalGolden == null)
		{
			totalGolden = getChildControl<UILabel>("lab_golden_value");
		}

		if(totalHonour == null)
		{
			totalHonour = getChildControl<UILabel>("lab_honour_value");
		}
		
		if(totalHistoricalCoin == null)
		{
			totalHistoricalCoin = getChildControl<UILabel>("lab_historical_value");
		}

		if(totalScore == null)
		{
			totalScore = getChildControl<UILabel>("lab_score_value");
		}
		
		if(totalPhyicalPower == null)
		{
			totalPhyicalPower = getChildControl<UILabel>("lab_phyical_power_value");
		}
		
		if(expLab == null)
		{
			expLab = getChildControl<UILabel>("lab_exp");
		}
		
		if(levelLab == null)
		{
			levelLab = getChildControl<UILabel>("lab_level");
		}
		
		if(expSld == null)
		{
			expSld = getChildControl<UISlider>("sld_exp");
		}
	}
	
	protected override void starting()
	{
		base.starting();
		freshArributeInfo();
	}
	
	protected override void terminate()
	{
		base.terminate();
	}
	
	/// <summary>
	/// Runs once from starting, so the labels show the values as of that moment.
	/// </summary>
	private void freshArributeInfo()
	{
		totalFight.text = MOLStorage.calcPetTotalCombatScore(0).ToString();
		totalCoin.text = Util.gameMan.tokens.values[(int)TokenType.SILVER_COIN].ToString();
		totalGolden.text = Util.gameMan.tokens.values[(int)TokenType.GOLD_COIN].ToString();
		totalHonour.text = Util.gameMan.tokens.values[(int)TokenType.HONOR].ToString();
		totalHistoricalCoin.text = Util.gameMan.tokens.values[(int)TokenType.RUIN_COINS].ToString();
		totalScore.text = Util.gameMan.tokens.values[(int)TokenType.ACTIVE_POINTS].ToString();
		// Physical power is written against a fixed 200, for example "120/200".
		totalPhyicalPower.text = string.Format("{0}/{1}", Util.gameMan.tokens.values[(int)TokenType.PHYSICAL_POWER].ToString(), 200);
		
		MobLevelupConf.Info currentInfo = Util.confMan.mobLevelupConf.getInfoByLevel(Util.gameMan.hero.level);
		expLab.text = string.Format("{0}/{1}", Util.gameMan.tokens.values[(int)TokenType.EXP], currentInfo.requireEXP);
		
		// Fills the slider to the fraction of the current level's requirement, so 150 of 600 gives
		// 0.25; a requirement of 0 would divide by zero, so the slider is set empty instead.
		if(currentInfo.requireEXP > 0)
		{
			expSld.value = (float)Util.gameMan.tokens.values[(int)TokenType.EXP]/(float)currentInfo.requireEXP;
		}
		else
		{
			expSld.value = 0;
		}
		
		levelLab.text = string.Format("Lv.{0}", Util.gameMan.hero.level.ToString());
	}
	
	private void onBtnFooClicked(NGUIExtraControl sender)
	{
		
	}
}
