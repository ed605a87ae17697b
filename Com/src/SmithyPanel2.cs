/*
 * Runs a four-tab smithy window (tabs 0 to 3: equipment, strengthen, setting, synthesis). Tab
 * changes from funcTab go to onTabFunctionsChanged, which builds a HovSliderFerry config and
 * starts the ferry. The ferry's show callback then passes the target to singleSelection, whose
 * entries are registered in initialize. initialize creates the ferry and bag sub panel and
 * registers network callbacks. starting then prepares the hero icon scroll, and fixedUpdate ticks
 * the ferry every step. An external setup call switches to a special mode in which tab changes
 * toggle views in place without a ferry, and hides parent and hideList objects that closing
 * reactivates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Fenbemex.ExMethod.Collection;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed partial class SmithyPanel2 : NGUIExtraWidget, IDynamicLoadMessage
{
	/// <summary>
	/// Blocks input while a ferry animation runs: the fade callback shows it, onShowOver hides it
	/// again, and setup hides it at once.
	/// </summary>
	public GameObject disablePanelGO;
	public GameObject backgroupGObj;
	public GameObject commonSubPanel2GObj;
	public GameObject commonSubPanelGObj;
	public GameObject strengthenSuccessFxGobj;
	public GameObject strengthenSuccessOnceFxGobj;
	public GameObject settingFxGobj;
	public GameObject synthesisFxGobj;
	public UIPanel strengthenBtnsPanel;
	public GameObject aniModelGroup;
	public NGUIExtraButton closeBtn;
	public NGUIExtraTab funcTab;
	public EquipmentSubPanel equipmentPanelTemplate;
	public EquipmentSubPanel equipmentSubPanel;
	public Transform equipPointTr;
	public BagSubPanel bagPanelTemplate;
	public BagSubPanel bagSubPanel;
	public Transform bagPointTr;
	public RoleBackpackSubPanel backpackPanel;
	public ScrollIconSubPanel scrollIconSubPanel;
	public UIScrollView scrollIconView;
	public GameObject equipmentGobj;
	public Action onBagPanelSetupOver;
	public DynamicLoaderWidget strengthenPanel;
	public DynamicLoaderWidget settingPanel;
	public DynamicLoaderWidget synthesisPanel;
	public GameObject bagScrollDetectionPoint;

	public Action<SmithyStrengthenSubPanel2> strengthenLoadedCallback;
	/// <summary>
	/// Destroyed and emptied by DestroyAndClear whenever the strengthen or synthesis tab is entered
	/// outside special mode.
	/// </summary>
	public List<GameObject> currPlayFxList = new List<GameObject>();
	public List<GameObject> hideList = new List<GameObject>();
	const int CURR_PLAY_FX_MAX = 10;
	/// <summary>
	/// The last pet chosen in the icon scroll; a repeated selection of the same PID is ignored.
	/// </summary>
	PID lastSelectedPID;
	/// <summary>
	/// Object passed to setup; it is deactivated there and reactivated by closing.
	/// </summary>
	GameObject parent;
	

	/// <summary>
	/// Entries keyed by equipmentGobj and the three loader GameObjects, each with an activate and a
	/// deactivate action; choose is given the tab target.
	/// </summary>
	SingleSelection singleSelection = new SingleSelection();
	public Action onShopBuyGoodsResponseCallback;
    /// <summary>
    /// Created in initialize and advanced in fixedUpdate; while it is not idle, tab changes are
    /// dropped.
    /// </summary>
    HovSliderFerry ferry;
	/// <summary>
	/// Set only by setup; afterwards starting skips choosing the equipment view and every tab
	/// branch skips the ferry.
	/// </summary>
	bool isSpecialSetup = false;
	/// <summary>
	/// Becomes true one DelayInvoke after starting. Before that, configs get playShowAni false and
	/// tab 0 starts its ferry immediately instead of deferring it.
	/// </summary>
	bool isInited = false;

	/// <summary>
	/// Forwards to equipmentSubPanel, so it needs that panel to exist.
	/// </summary>
	public bool displayTipGetBtn
	{
		get
		{
			return this.equipmentSubPanel.displayRecommendGetBtn;
		}

		set
		{
			this.equipmentSubPanel.displayRecommendGetBtn = value;
		}
	}

	public Action startMessageCallback { get; set;}

	public bool IsSpecialSetup
	{
		get 
		{
			return isSpecialSetup;
		}
	}

	/// <summary>
	/// Enters special mode for tab selectedIndex; hideOther limits the tab bar to that one tab via
	/// soloDisplay.
	/// </summary>
	public void setup(int selectedIndex, bool hideOther = true, GameObject parent = null)
	{
		isSpecialSetup = true;
		disablePanelGO.gameObject.SetActive(false);
		// If the tab is already selected, the handler is called directly with the same tab as old
		// and new; the index difference 0 gives dir 1.
		if (funcTab.SelectedIndex == selectedIndex)
		{
			onTabFunctionsChanged(funcTab.tabs[funcTab.SelectedIndex], funcTab.tabs[selectedIndex]);
		}
		
		funcTab.SelectedIndex = selectedIndex;

		if (selectedIndex == 0)
		{
			commonSubPanelGObj.SetActive(false);
		}
        this.parent = parent;
        if (parent != null) parent.SetActive(false);
		hideList.ForEach((m) => m.SetActive(false));

		// Looks up the mount bone by name if none was assigned. The sub panel is instantiated only
		// when missing, so the matching block in starting then finds it already created.
		if (equipPointTr == null)
		{
			equipPointTr = MoeOfLegends.Util.getChildBone(this.CachedTr, "equip_panel_point");
		}
		if (equipPointTr != null && this.equipmentSubPanel == null)
		{
			equipmentSubPanel = UnityEngine.Object.Instantiate(equipmentPanelTemplate) as EquipmentSubPanel;
			equipmentSubPanel.name = equipmentPanelTemplate.name;
			equipmentSubPanel.CachedTr.Set(equipPointTr);
		}

        // Needs equipmentSubPanel to exist by now, either preassigned or created just above.
        equipmentSubPanel.setupRecommendedEquipSubPanel(this, parent);


        // Each take-off reports its count to the backpack panel's inventory-notify refresh
        // counter.
        equipmentSubPanel.onTakeOffAct = (takeOffCount) =>  {
            backpackPanel.setInvNtfRefreshCounter(takeOffCount);
        };

		if (hideOther)
			funcTab.soloDisplay(selectedIndex);
	}


    /// <summary>
    /// Shows the red mark on tab 1 and tab 2 according to stored strengthen and setting tip flags;
    /// runs at start and on every inventory notify.
    /// </summary>
    public void detectionTabTips()
    {
        UISprite sprMark = funcTab.tabs[1].transform.FindAllChild<UISprite>("spr_mark");
        sprMark.cachedGameObject.SetActive(MOLStorage.isShowStrengthenTip());

        sprMark = funcTab.tabs[2].transform.FindAllChild<UISprite>("spr_mark");
        sprMark.cachedGameObject.SetActive(MOLStorage.isShowSettingTip());
    }

    public void hideShopBtn()
    {
        // Reaches into the setting panel's Instance, so it relies on that loader being usable at
        // the time of the call.
        settingPanel.Instance.GetComponent<SmithySettingSubPanel2>().buyGemBtn.CachedGo.SetActive(false);
    }

    /// <summary>
    /// Defers the selection by one DelayInvoke, then finds the pet for pid in storage and selects
    /// it in the icon scroll.
    /// </summary>
    public void selectionHeroIcon(PID pid)
    {
        this.DelayInvoke(() =>
        {
            scrollIconSubPanel.select(MoeOfLegends.Util.gameMan.storage.findPetFromPID(pid), true, true);
        });
    }

    protected override void starting()
	{
		base.starting();
        detectionTabTips();


        // A normal open shows the equipment view first; special mode keeps the view chosen by
        // setup.
        if (!isSpecialSetup)
		    singleSelection.choose(equipmentGobj);

        // Tab changes handled before this delayed call build configs with playShowAni false.
        this.DelayInvoke(() =>
        {
            isInited = true;
        });

        scrollIconSubPanel.init();

		// Reached only when setup has not already created the equipment sub panel; this path also
		// links it to this panel.
		if (equipPointTr != null && this.equipmentSubPanel == null)
		{
			equipmentSubPanel = UnityEngine.Object.Instantiate(equipmentPanelTemplate) as EquipmentSubPanel;
			equipmentSubPanel.name = equipmentPanelTemplate.name;
			equipmentSubPanel.CachedTr.Set(equipPointTr);
            equipmentSubPanel.setupRecommendedEquipSubPanel(this, parent);
		}
        scrollIconSubPanel.iconGrid.cellWidth = 90;
        scrollIconSubPanel.iconScaleValue = 0.70f;
        // Selection changes in the hero icon scroll drive the bag and equipment panels through
        // onScrollIconSubPanelBtnAction.
        scrollIconSubPanel.onSelectChange += onScrollIconSubPanelBtnAction;
        scrollIconSubPanel.scrollView.MoveRelative(new Vector3(1000, 0, 0));
        scrollIconSubPanel.resetScrollPosition();

        // Invoked last, after the scroll and equipment panels are prepared.
        if (startMessageCallback != null)
            startMessageCallback();


    }

	/// <summary>
	/// Reverses setup's hiding. hideList is emptied after restoring, so its entries are not
	/// reactivated on a later close.
	/// </summary>
	internal override void closing()
	{
		base.closing();
        if (parent != null) parent.SetActive(true);
		hideList.ForEach((m) => m.SetActive(true));
		hideList.Clear();
	}

	internal override void pushing(bool isIn, float delay)
	{
		base.pushing(isIn, delay);
	}
	
	internal override void popping(bool isIn, float delay)
	{
		base.popping(isIn, delay);
	}

    /// <summary>
    /// The ferry advances only through this tick; without it a started transition never reaches its
    /// callbacks.
    /// </summary>
    internal override void fixedUpdate()
    {
        base.fixedUpdate();
        ferry.update();
    }
	/// <summary>
	/// Remounts the bag under bagPointTr as a 4-column grid with offsetX 107 (when
	/// refreshToUniBag), shows the shared sub panels and sets the equipment icon buttons. It runs
	/// from the selection activate action for strengthen and setting, not synthesis.
	/// </summary>
	private void initUniSubPanel(bool refreshToUniBag = true, bool showScrollBag = true)
	{
		this.bagSubPanel.transform.parent = this.bagPointTr.transform;

		this.bagSubPanel.transform.localPosition = Vector3.zero;
		if (refreshToUniBag)
		{
			this.bagSubPanel.resetColNumber(4);
			this.bagSubPanel.offsetX = 107;
		}
		this.commonSubPanelGObj.SetActive(showScrollBag);
		this.commonSubPanel2GObj.SetActive(true);

		this.equipmentSubPanel.setIconBtnsActive(true, false, true);
	}

    /// <summary>
    /// Builds a transition toward target. The interval is 0.7 for the equipment view and 0.5
    /// otherwise, and playShowAni follows isInited. Candidates are matched against the ferry target
    /// through ferry.newFerryHashCode compared with each candidate's GetHashCode.
    /// </summary>
    HovSliderFerryConfig ferryAniConfig<T>(T target, Transform[] tfmArr, int dir)
    {
        var config = new HovSliderFerryConfig
        {
            interval = target.Equals(equipmentGobj) ? 0.7f : 0.5f,
            tfmArr = tfmArr,
            dir = dir,
            target = target,
            playShowAni = isInited,
            playFadeAni = true,
            fade = () =>
            {
                // Fade start: input is blocked and tab gestures are disabled until onShowOver.
                disablePanelGO.SetActive(true);
                funcTab.toggleGesture = false;
            },
            onShowOver = () =>
            {
                disablePanelGO.SetActive(false);
                funcTab.toggleGesture = true;
                // Landing on synthesis resets its formula. Landing anywhere but equipment returns
                // the bag's unavailable markings to default.
                if (ferry.newFerryHashCode == synthesisPanel.GetHashCode())
                {
                    synthesisPanel.Instance.GetComponent<SmithySynthesisSubPanel2>().synthesisFormula.ResetSynthesis();
                }
                if (ferry.newFerryHashCode != equipmentGobj.GetHashCode())
                {
                    bagSubPanel.refreshUnavailableInventoriesToDefault();
                }
            },
            show = () =>
            {
                // The active view switches through singleSelection unless the ferry target matches
                // equipmentSubPanel.
                if (ferry.newFerryHashCode != equipmentSubPanel.GetHashCode())
                {
                    singleSelection.choose(target);
                }
                if (bagSubPanel.transform.parent != null && bagSubPanel.transform.parent.GetComponent<UIScrollView>() != null)
                {
                    bagSubPanel.transform.parent.GetComponent<UIScrollView>().ResetPosition();
                }
                // After 0.1 s the bag, its grandparent, the icon scroll and, if created, the
                // synthesis category panels are invalidated, and the choose bar is reset.
                this.DelayInvoke(() =>
                {
                    bagSubPanel.transform.parent.GetComponent<UIPanel>().Invalidate(true);
                    if (bagSubPanel.transform.parent != null && bagSubPanel.transform.parent.parent != null &&
                        bagSubPanel.transform.parent.parent.GetComponent<UIPanel>() != null)
                    {
                        bagSubPanel.transform.parent.parent.GetComponent<UIPanel>().Invalidate(true);
                    }
                    scrollIconSubPanel.scrollView.GetComponent<UIPanel>().Invalidate(true);
                    commonSubPanelGObj.transform.FindAllChild<BagIconChoosePanel>("panel_choose_bar").reset();
                    if (synthesisPanel.isCreated)
                    {
                        synthesisPanel.Instance.GetComponent<SmithySynthesisSubPanel2>().synthesisCategory.scrollView.GetComponent<UIPanel>().Invalidate(true);
                    }
                }, 0.1f);
            }
        };
        return config;
    }
	
	/// <summary>
	/// Asset loader callback; it acts only once progress reaches 1. userData must be a Transform
	/// whose first child receives the clip. A non-clip asset is logged as an error.
	/// </summary>
	public void onUIAvatarAnimationLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, 
		                                  Type type, int version, object userData, string resGroup, float progress, string error)
    { 
		if(progress >= 1.0f) 
		{
			AnimationClip animClip = asset as AnimationClip;
			if(animClip != null)
			{
				Transform heroModelParentTransform = userData as Transform;
				// The second test is Unity's implicit bool, which is false for a destroyed object
				// even when the reference is not null.
				if (heroModelParentTransform != null && heroModelParentTransform && heroModelParentTransform.childCount > 0)
				{
					Transform heroModel = heroModelParentTransform.GetChild(0);
					heroModel.animation.AddClip(animClip, animClip.name);
				}
			}
			else 
			{
				Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
			}
		}
    }

    /// <summary>
    /// Ignores an empty selection and a repeat of lastSelectedPID. Otherwise it sets the bag
    /// compare target, reconfigures the equipment panel for that pet and marks bag items
    /// unavailable to it.
    /// </summary>
    private void onScrollIconSubPanelBtnAction(NGUIExtraControl sender)
    {
        if (scrollIconSubPanel.CurrSelectedInv == null)
            return;
        if (lastSelectedPID == scrollIconSubPanel.CurrSelectedInv.Id)
            return;
        lastSelectedPID = scrollIconSubPanel.CurrSelectedInv.Id;
        bagSubPanel.setCompareId(scrollIconSubPanel.CurrSelectedInv.Id);
        equipmentSubPanel.setup(false, scrollIconSubPanel.CurrSelectedInv.Id);
        bagSubPanel.refreshUnavailableInventories(scrollIconSubPanel.CurrSelectedInv);
        equipmentSubPanel.setIconBtnsActive(true, false, true);
    }

	/// <summary>
	/// Destruction goes through the widget manager, which in turn drives closing and terminate.
	/// </summary>
	void onBtnCloseClicked(NGUIExtraControl sender)
	{
        MoeOfLegends.Util.nguiExtraMan.destroyWidget(this);	
	}

	/// <summary>
	/// Drops the change while a ferry is running. Example: moving from 0 to 2 gives 2 &gt; 0, so
	/// dir is -1; moving from 2 to 1 gives dir 1.
	/// </summary>
	void onTabFunctionsChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
        if (!ferry.isIdle)
        {
            return;
        }
		int oldIndex = funcTab.getTabIndex(oldTab);
		int newIndex = funcTab.getTabIndex(newTab);

		int dir = (newIndex - oldIndex > 0) ? -1 : 1;
		// Overwritten by ferryAniConfig in every branch that starts a ferry.
		var config = new HovSliderFerryConfig();

        Transform[] tfmArr = null;

        switch (newIndex) {
            case 0:
                {
                    // In special mode each case only picks the view and breaks out of the switch,
                    // so the paging sound below still plays.
                    if (isSpecialSetup)
                    {
                        singleSelection.choose(equipmentGobj);
                        break;
                    }
                    this.bagSubPanel.transform.parent = this.bagPointTr.transform;
                    this.bagSubPanel.transform.localPosition = Vector3.zero;
                    this.bagSubPanel.resetColNumber(4);
                    this.bagSubPanel.offsetX = 107;
                    equipmentGobj.SetActive(true);
                    this.commonSubPanelGObj.SetActive(funcTab.SelectedIndex != 0);
                    backpackPanel.setup(this);
                    if(onBagPanelSetupOver != null) onBagPanelSetupOver();
                    this.equipmentSubPanel.setIconBtnsActive(true, false, true);
                    // When inited, tfmArr and config are assigned inside the deferred closure, and
                    // the ferry starts one DelayInvoke later.
                    if (isInited)
                    {
                        this.DelayInvoke(() =>
                        {
                            tfmArr = new Transform[] { equipmentGobj.transform, commonSubPanel2GObj.transform };
                            config = ferryAniConfig(equipmentGobj, tfmArr, dir);
                            ferry.start(config);
                        });
                    }
                    else
                    {
                        tfmArr = new Transform[] { equipmentGobj.transform, commonSubPanel2GObj.transform };
                        config = ferryAniConfig(equipmentGobj, tfmArr, dir);
                        ferry.start(config);
                    }
                }
                break;
            case 1:
                {
                    if (isSpecialSetup)
                    {
                        // Special mode places the strengthen panel at a fixed local offset instead
                        // of animating it in.
                        strengthenPanel.Instance.GetComponent<SmithyStrengthenSubPanel2>().transform.localPosition = new Vector3(-231, -35, 0);
                        singleSelection.choose(strengthenPanel);
                        break;
                    }
                    strengthenPanel.Instance.gameObject.SetActive(true);
                    strengthenPanel.Instance.GetComponent<SmithyStrengthenSubPanel2>().setup();
                    // Leftover strengthen effect objects are destroyed before the new view
                    // appears.
                    currPlayFxList.DestroyAndClear(m=>m.transform);
                    if (isInited)
                    {
                        tfmArr = new Transform[] { strengthenPanel.Instance.transform, commonSubPanel2GObj.transform, commonSubPanelGObj.transform };
                        config = ferryAniConfig(strengthenPanel, tfmArr, dir);
                        ferry.start(config);
                    }
                    else
                    {
                        tfmArr = new Transform[] { strengthenPanel.Instance.transform, commonSubPanel2GObj.transform, commonSubPanelGObj.transform };
                        config = ferryAniConfig(strengthenPanel, tfmArr, dir);
                        ferry.start(config);
                    }   
                }
                break;
            case 2:
                {
                    if (isSpecialSetup)
                    {
                        settingPanel.Instance.transform.localPosition = new Vector3(-231, -33, 0);
                        singleSelection.choose(settingPanel);
                        break;
                    }
                    // The setting tab starts its ferry directly whatever isInited is; its setup
                    // runs in the selection activate action.
                    tfmArr = new Transform[] { settingPanel.Instance.transform, commonSubPanel2GObj.transform, commonSubPanelGObj.transform };
                    config = ferryAniConfig(settingPanel, tfmArr, dir);
                    ferry.start(config);
                }
                break;
            case 3:
                {
                    if (isSpecialSetup)
                    {
                        synthesisPanel.Instance.transform.localPosition = new Vector3(-231, -33, 0);
                        synthesisPanel.Instance.GetComponent<SmithySynthesisSubPanel2>().init(this);
                        singleSelection.choose(synthesisPanel);
                        break;
                    }
                    synthesisPanel.Instance.GetComponent<SmithySynthesisSubPanel2>().gameObject.SetActive(true);
                    synthesisPanel.Instance.GetComponent<SmithySynthesisSubPanel2>().init(this);
                    synthesisPanel.Instance.GetComponent<SmithySynthesisSubPanel2>().setup();
                    currPlayFxList.DestroyAndClear(m=>m.transform);
                    if (isInited)
                    {
                        // Unlike tabs 1 and 2, synthesis does not include commonSubPanel2GObj
                        // among the moved transforms.
                        tfmArr = new Transform[] { synthesisPanel.Instance.transform, commonSubPanelGObj.transform };
                        config = ferryAniConfig(synthesisPanel, tfmArr, dir);
                        ferry.start(config);
                    }
                    else
                    {
                        tfmArr = new Transform[] { synthesisPanel.Instance.transform, commonSubPanelGObj.transform };
                        config = ferryAniConfig(synthesisPanel, tfmArr, dir);
                        ferry.start(config);
                    }        
                }
                break;
        }

		// The paging sound plays only when there was a previous tab.
		if (oldTab != null)
		{
			AudioClip clip = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;
			NGUITools.PlaySound(clip);
		}
	}




	/// <summary>
	/// Order matters: the ferry and bag sub panel are created here before starting and any tab
	/// change use them. The bag is set up with 4 columns and bagScrollDetectionPoint.
	/// </summary>
	protected override void initialize()
	{
		base.initialize();
		registerNetworkMessage();
		ferry = new HovSliderFerry();
		closeBtn.clickCallbacks.Add(onBtnCloseClicked);
		funcTab.onTabChangeE += onTabFunctionsChanged;

		bagSubPanel = UnityEngine.Object.Instantiate(bagPanelTemplate) as BagSubPanel;
		bagSubPanel.name = bagPanelTemplate.name;
		bagSubPanel.transform.parent = bagPointTr;
		bagSubPanel.transform.localPosition = Vector3.zero;
		bagSubPanel.setup(4, -1, null, bagScrollDetectionPoint.transform);

		// Each loaded strengthen or setting instance is initialised with this panel as soon as it
		// is created.
		strengthenPanel.onCreatedCallback = c => c.GetComponent<SmithyStrengthenSubPanel2>().init(this);
		settingPanel.onCreatedCallback = c => c.GetComponent<SmithySettingSubPanel2>().init(this);
		singleSelection.add(equipmentGobj, () => equipmentGobj.SetActive(true), () => equipmentGobj.SetActive(false));
		foreach (var loader in new DynamicLoaderWidget[] { strengthenPanel, settingPanel, synthesisPanel })
		{
			// The local copy gives each lambda its own loader, whatever foreach capture rules the
			// compiler follows.
			var tabLoader = loader;
			singleSelection.add(tabLoader.gameObject, () =>
			{
				// Activation remounts the bag (except for synthesis), shows the instance and, for
				// settings only, reruns setup. Deactivation touches Instance only once the loader
				// isCreated.
				if (tabLoader != synthesisPanel) initUniSubPanel();
				tabLoader.Instance.gameObject.SetActive(true);
				if (tabLoader == settingPanel) tabLoader.Instance.GetComponent<SmithySettingSubPanel2>().setup();
			}, () => { if (tabLoader.isCreated) tabLoader.Instance.gameObject.SetActive(false); });
		}
	}

	/// <summary>
	/// Callbacks are removed before base teardown.
	/// </summary>
	protected override void terminate()
	{
		unregisterNetworkMessage();
		base.terminate();
	}

	/// <summary>
	/// Both messages use the MOL major ID and pool-provided Thrift deserializers for their payload
	/// types.
	/// </summary>
	private void registerNetworkMessage()
	{
		MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.SHOP_BUY_GOODS_RES, this.onShopBuyGoodsResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ShopBuyGoodsResponse>().deserialize);
		MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		// Without a game or message manager there is nothing to unregister from.
		if (MoeOfLegends.Util.gameMan == null || MoeOfLegends.Util.gameMan.msgMan == null)
		{
			return;
		}
		MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.SHOP_BUY_GOODS_RES, this.onShopBuyGoodsResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<ShopBuyGoodsResponse>().deserialize, true);
		MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
	}

	/// <summary>
	/// Forwards purchase results to an optional listener and reports the message as handled.
	/// </summary>
	private bool onShopBuyGoodsResponse(byte majorId, int minorId, object msg)
	{
		if(onShopBuyGoodsResponseCallback != null)
		{
			onShopBuyGoodsResponseCallback();
		}
		return true;
	}

	/// <summary>
	/// Any inventory change re-evaluates the strengthen and setting tab marks.
	/// </summary>
	private bool onInventoryNotify(byte majorId, int minorId, object msg)
	{
		detectionTabTips();
		return true;
	}
}
