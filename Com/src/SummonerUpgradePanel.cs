/*
 * Shows a level-up popup for the hero. Initialize resolves the exit button and two description
 * labels, using child names when the inspector leaves them unset. Starting fills the labels from
 * the hero's current level and its level-up config entry. The exit button destroys the widget.
 */
using UnityEngine;


public sealed class SummonerUpgradePanel : NGUIExtraWidget
{
  #region Variables
  ////////////////////////////////////////////////////////////////  
  // unity inspector setting values
  ////////////////////////////////////////////////////////////////
  // buttons
  public NGUIExtraButton closeBtn = null;

  // label
  public UILabel upgradeDesc = null;
  public UILabel upgradeHeroDesc = null;
  public UILabel levelLab = null;
  #endregion


  protected override void initialize ()
  {
    base.initialize ();

    ////////////////////////////////////////////////////////////////////////////////
    // BUTTONS
    if (closeBtn == null) {
      closeBtn = getChildControl<NGUIExtraButton> ("btn_exit_continue");
    }
    closeBtn.clickCallbacks.Add (onBtnExitContinueClicked);
    
    if (upgradeDesc == null) {
      upgradeDesc = getChildControl<UILabel> ("lab_desc");
    }

    if (upgradeHeroDesc == null) {
      upgradeHeroDesc = getChildControl<UILabel> ("lab_hero_desc");
    }

  }
	
  protected override void starting ()
  {
    base.starting ();
    freshUpdateInfo ();
  }
	
  internal override void closing ()
  {
    base.closing ();
  }
	
  protected override void terminate ()
  {
    base.terminate ();
  }
	
  internal override void pushing (bool isIn, float delay)
  {
    base.pushing (isIn, delay);
  }
	
  internal override void popping (bool isIn, float delay)
  {
    base.popping (isIn, delay);
  }


  #region Other Logic
  void freshUpdateInfo ()
  {
    int heroLevel = MoeOfLegends.Util.gameMan.hero.level;
    // The text uses NGUI colour tags, so level 5 renders "4→5" with the old level in yellow and
    // the new level in green.
    levelLab.text = string.Format("[f7d94b]{0}[-]→[b1f51a]{1}[-]", (heroLevel - 1).ToString (), heroLevel.ToString ());
		
    // The tips come from the config entry for the level just reached, not the previous one.
    MobLevelupConf.Info levelupInfo = MoeOfLegends.Util.confMan.mobLevelupConf.getInfoByLevel (heroLevel);
    upgradeDesc.text = levelupInfo.normalTip;  
    // A dynamic tip of "0" means no hero tip, so the label is blanked. Any other value is shown as
    // is.
    upgradeHeroDesc.text = (levelupInfo.dynamicTip != "0" ? levelupInfo.dynamicTip : string.Empty);
  }
  #endregion

  #region UI Event Handler
  private void onBtnExitContinueClicked (NGUIExtraControl sender)
  {
    MoeOfLegends.Util.nguiExtraMan.destroyWidget (this);
  }
  #endregion
}
