/*
 * Builds a summoner information popup. On initialize it takes the close button, function tab and
 * VIP button from the inspector, or finds them by child name. It clones the equipment and
 * attribute panel templates under their anchor transforms, and looks up those anchors by bone name
 * when they are unset. The equipment clone is set up for the current player's id, and starting
 * then switches off its icon buttons. Selecting tab index 0 shows the attribute panel and
 * equipment anchor, closing destroys the widget, and the VIP button opens a separate VIP widget.
 */
using UnityEngine;


public sealed class SummonerInfoPanel : NGUIExtraWidget
{
  #region Variables
  ////////////////////////////////////////////////////////////////  
  // unity inspector setting values
  ////////////////////////////////////////////////////////////////
  // panel template
  public EquipmentSubPanel equipmentPanelTemplate = null;
  public SummonerArributePanel summonerArributePanelTemplate = null;
  // contents anchor
  public Transform equipmentTr = null;
  public Transform attributeTr = null;
  public Transform skillTr = null;
  // buttons
  public NGUIExtraButton closeBtn = null;
  // panel contents
  public EquipmentSubPanel equipmentPanel = null;
  public SummonerArributePanel attrPanel = null;
  // tab buttons
  public NGUIExtraTab funcTab = null;

  //summoner meta data labels
  public UILabel expLab = null;
  public UILabel levelLab = null;
  public UISlider expSld = null;

  //vip entrance button
  public NGUIExtraButton vipBtn = null;
  #endregion


  /// <summary>
  /// The close button, function tab and VIP button are used with no null check after their fallback
  /// lookup, so children named "btn_close", "tab_functions" and "btn_vip" must exist when the
  /// inspector leaves them unset.
  /// </summary>
  protected override void initialize ()
  {
    base.initialize ();

    ////////////////////////////////////////////////////////////////////////////////
    // BUTTONS
    ////////////////////////////////////////////////////////////////////////////////
    // close button
    if (closeBtn == null) {
      closeBtn = getChildControl<NGUIExtraButton> ("btn_close");
    }
    closeBtn.clickCallbacks.Add (onBtnCloseClicked);

    ////////////////////////////////////////////////////////////////////////////////
    // equipment panel
    ////////////////////////////////////////////////////////////////////////////////
    if (equipmentPanelTemplate != null) {
      if (equipmentTr == null) {
        equipmentTr = MoeOfLegends.Util.getChildBone (CachedTr, "equipment");
      }
      if (equipmentTr != null) {
        // The clone is renamed to the template's name so it does not keep the "(Clone)" suffix
        // Unity adds.
        equipmentPanel = Instantiate (equipmentPanelTemplate) as EquipmentSubPanel;
        equipmentPanel.name = equipmentPanelTemplate.name;
        // Setting parent keeps the world transform, so local position and scale are reset
        // afterwards to put the panel exactly on the anchor's origin at unit scale.
        equipmentPanel.CachedTr.parent = equipmentTr;
        equipmentPanel.CachedTr.localPosition = Vector3.zero;
        equipmentPanel.CachedTr.localScale = Vector3.one;

        // The equipment panel is built for the current player's id.
        equipmentPanel.setup (true, MoeOfLegends.Util.gameMan.player.id);
      } else {
        // Only an error is logged and initialize carries on, leaving equipmentPanel unassigned.
        Debug.LogError ("Can't find equipment transform.");
      }
    } else {
      Debug.LogError ("You must set equipment panel template.");
    }
		  
    ////////////////////////////////////////////////////////////////////////////////
    // attribution panel
    ////////////////////////////////////////////////////////////////////////////////
    if (summonerArributePanelTemplate != null) {
      if (attributeTr == null) {
        attributeTr = MoeOfLegends.Util.getChildBone (CachedTr, "attribute");
      }
      if (attributeTr != null) {
        attrPanel = Instantiate (summonerArributePanelTemplate) as SummonerArributePanel;
        attrPanel.name = summonerArributePanelTemplate.name;
        attrPanel.CachedTr.parent = attributeTr;
        attrPanel.CachedTr.localPosition = Vector3.zero;
        attrPanel.CachedTr.localScale = Vector3.one;
      } else {
        Debug.LogError ("Can't find attribute transform.");
      }
    } else {
      // As with the equipment panel, a missing template or anchor leaves attrPanel unassigned.
      Debug.LogError ("You must set attribute panel template.");
    }

    ////////////////////////////////////////////////////////////////////////////////
    // TABS
    ////////////////////////////////////////////////////////////////////////////////
    // function tab
    if (funcTab == null) {
      funcTab = getChildControl<NGUIExtraTab> ("tab_functions");
    }
    // The handler is added with += to the tab's change event, next to any other subscribers.
    funcTab.onTabChangeE += onBtnFunctionTabChanged;

    ////////////////////////////////////////////////////////////////////////////////
    // VIP button
    ////////////////////////////////////////////////////////////////////////////////
    if (vipBtn == null) {
      vipBtn = getChildControl<NGUIExtraButton> ("btn_vip");
    }
    vipBtn.clickCallbacks.Add (onBtnVipClicked);
  }

  protected override void starting ()
  {
    base.starting ();
    equipmentPanel.setIconBtnsActive (false);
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


  #region UI Event Handler
  private void onBtnCloseClicked (NGUIExtraControl sender)
  {
    MoeOfLegends.Util.nguiExtraMan.destroyWidget (this); 
  }
	
  private void onBtnFunctionTabChanged (NGUIExtraControl oldTab, NGUIExtraControl newTab)
  {
    // The new tab is mapped to its position in funcTab. Only index 0 does anything: it activates
    // the attribute panel and the whole equipment anchor. Any other index only takes the sound
    // branch.
    int newTabIndex = funcTab.getTabIndex (newTab);
    switch (newTabIndex) {
    case 0:
      attrPanel.CachedGo.SetActive (true);
      equipmentTr.gameObject.SetActive (true);
      break;

    default: break;
    }
    // A change with no previous tab stays silent. The paging clip is loaded from Resources on
    // every audible switch.
    if (oldTab != null) {
      AudioClip clip = Resources.Load ("Audio/paging", typeof(AudioClip)) as AudioClip;
      NGUITools.PlaySound (clip);
    }
  }

  private void onBtnVipClicked (NGUIExtraControl sender)
  {
    // The VIP widget is shown from its prefab path and name and cast to VipPanel. Passing false to
    // isFromRechargePanel marks this entry point.
    VipPanel vipPanel = MoeOfLegends.Util.nguiExtraMan.showWidget ("UI/panel_vip", "panel_vip") as VipPanel;
    vipPanel.isFromRechargePanel(false);
  }
  #endregion
}
