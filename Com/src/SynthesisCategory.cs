/*
 * Builds and drives a three-level menu of synthesis recipes: six first-level tabs, groups under
 * each tab, and one button per recipe cloned from template buttons. initialize finds the widgets
 * and hooks the tab and filter handlers. init then sorts every recipe the hero's level allows into
 * the tree, and setup shows the first tab. Tab changes and the "can make" toggle rerun
 * refreshCategoryLv2List, which hides every button, shows the current tab's non-empty groups and
 * lays them out. Clicking a group expands or collapses it, and clicking a recipe stores it in the
 * currSelectionLv1 chain and passes its formula to onClickLv3BtnCallback.
 */
using System.Collections.Generic;
using MoeOfLegends;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;
using UnityEngine;
using CallBackAndUserData =  System.Collections.Generic.KeyValuePair<ResourceMan.LoadingCallback ,object>;

public sealed class SynthesisCategory : NGUIExtraWidget 
{
    public NGUIExtraIconButton categoryLv3Template;
    public NGUIExtraIconButton categoryLv2Template;
    /// <summary>
    /// One list per formula clazz: index clazz - 1, so clazz 1 goes to slot 0 and clazz 6 to slot
    /// 5.
    /// </summary>
    private List<InvFormulaConf.Info>[] confInfoTotalArr;
    public NGUIExtraControl canMakeFilterCtrl;
    public UIToggle canMakeFilterTog;
    public NGUIExtraTab leftTypeSubTab;
    public UIScrollView scrollView;
    /// <summary>
    /// Static fields are initialised before instance fields, so this array already has the name
    /// array's length of 6, with every entry null until initCategoryList fills it.
    /// </summary>
    public SmithySynthesisLv1Item[] lv1CategoryArr = new SmithySynthesisLv1Item[CATEGORY_LV1_NAME_ARR.Length];
    private static readonly string[] CATEGORY_LV1_NAME_ARR = new[] {
        "equip", "gem", "other", "transmute", "hero", "only eqip"
    };
    /// <summary>
    /// Group labels per tab index. Entry 5 is only a size reference: initCategoryList replaces it
    /// with the hero-type labels followed by the collected pet names.
    /// </summary>
    private readonly string[][] CATEGORY_LV2_NAME_ARR = new[] {
        new[] { 
        string.Format(Util._("{0} tier equipment"), 20),
        string.Format(Util._("{0} tier equipment"), 30),
        string.Format(Util._("{0} tier equipment"), 40),
        string.Format(Util._("{0} tier equipment"), 50),
        string.Format(Util._("{0} tier equipment"), 60),
        string.Format(Util._("{0} tier equipment"), 70),
        },
        new[] {
        Util._("PhyAtk") + Util._("Gem"),
        Util._("MagAtk") + Util._("Gem"),
        Util._("PhyDef") + Util._("Gem"),
        Util._("MagDef") + Util._("Gem"),
        Util._("HP")     + Util._("Gem"),
        Util._("Crit")   + Util._("Gem"),
        Util._("Parry")  + Util._("Gem"),
        },
        new[] {
        Util._("Lucky Stone"),
        },
        new[] {
        Util._("Exchange"),
        },
        new[] {
        MOLStorage.getQualityName(MOLStorage.Quality.UNCOMMON),
        MOLStorage.getQualityName(MOLStorage.Quality.RARE),
        MOLStorage.getQualityName(MOLStorage.Quality.EPIC),
        MOLStorage.getQualityName(MOLStorage.Quality.LEGENDARY),
        },
        new[] {
        "Only Equip",
        },
    };
    private readonly string[] heroType = new string[] {
    Util._("Physical TANK"),
    Util._("Magical TANK"),
    Util._("Physical DPS"),
    Util._("Magical DPS"),
    Util._("Physical HELPER"),
    Util._("Magical HELPER")
    };
    /// <summary>
    /// Maps hero-type group j (0..5) to the offset added to 16000 when matching finalInvCode /
    /// 1000. For example, j = 1 gives 3, so codes whose thousands part is 16003 fall in the second
    /// group.
    /// </summary>
    private readonly int[] heroTypeIndex = new int[] {
    0,
    3,
    2,
    1,
    4,
    5,
    };

    /// <summary>
    /// Head of the selection chain, tab → currSelection group → currSelection recipe, which
    /// refreshCategoryLv2List uses to restore the highlight.
    /// </summary>
    private SmithySynthesisLv1Item currSelectionLv1;

    /// <summary>
    /// onTabTypesChanged does nothing until setup sets this, so no layout runs before setup has
    /// prepared the lists.
    /// </summary>
    private bool setupIsOver;

    public System.Action<InvFormulaConf.Info> onClickLv3BtnCallback;
    public System.Action onClickOtherBtnCallback;
    /// <summary>
    /// Runs once, the next time the component is enabled, and is then cleared.
    /// </summary>
    private System.Action delayEvent;
    /// <summary>
    /// Set in starting. Until then, filter toggle changes are ignored.
    /// </summary>
    private bool isInited;

	protected override void initialize()
	{
		base.initialize();

        // Inspector references take priority. Children are searched by name only when a field is
        // unset.
        if (null == categoryLv3Template)
        {
            categoryLv3Template = CachedTr.FindAllChild<NGUIExtraIconButton>("btn_formula_template");
        }
        // Templates stay hidden. Clones made from an inactive template also start inactive until
        // refreshCategoryLv2List shows them.
        if (null != categoryLv3Template) categoryLv3Template.CachedGo.SetActive(false);
        if (null == categoryLv2Template)
        {
            categoryLv2Template = CachedTr.FindAllChild<NGUIExtraIconButton>("btn_category_template");
        }
        if (null != categoryLv2Template) categoryLv2Template.CachedGo.SetActive(false);
        if (null == canMakeFilterTog)
        {
            canMakeFilterTog    = CachedTr.FindAllChild<UIToggle>("tog_can_make");
        }
		if (null == leftTypeSubTab) 
			leftTypeSubTab = this.getChildControl<NGUIExtraTab>("tab_types");
		
		if (null == canMakeFilterCtrl)
            canMakeFilterCtrl = CachedTr.FindAllChild<NGUIExtraControl>("tog_can_make");

        // These two registrations dereference the controls without a null check, so both must
        // exist either in the inspector or as named children.
        canMakeFilterCtrl.stateChangeCallbacks.Add(onTogCanMakeStateChanged);
		leftTypeSubTab.onTabChangeE += onTabTypesChanged;
	}

	protected override void starting()
	{
		base.starting();

		// If this raises the tab-change event before setup, onTabTypesChanged returns early
		// because setupIsOver is still false.
		leftTypeSubTab.SelectedIndex = 0;

        isInited = true;
	}

	internal override void closing()
	{
		base.closing();
	}

	protected override void terminate()
	{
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

	private void OnEnable()
	{
		if (null != delayEvent)
		{
			delayEvent();
			delayEvent = null;
		}
	}

    /// <summary>
    /// Must run before setup, select or either refresh overload, since all of them index into
    /// lv1CategoryArr entries that only initCategoryList creates.
    /// </summary>
    public void init()
    {
        initCategoryList();
    }

    public void setup()
    {
        // The refresh runs with foldAll true while setupIsOver is false. The flag is set before
        // the tab is selected so that the tab handler is allowed to run.
        refreshCategoryLv2List(true);
        canMakeFilterTog.value = false;
        setupIsOver = true;

        leftTypeSubTab.SelectedIndex = 0;        
        setupIsOver = true;

    }

    
    /// <summary>
    /// Finds the first formula using mapInvCode as either material, then the group and recipe that
    /// hold it. It invokes the callback directly, without changing the highlight or currSelection.
    /// </summary>
    public void select(int mapInvCode) {
        KeyValuePair< int,InvFormulaConf.Info   > v = ( MoeOfLegends.Util.confMan.invFormulaConf.getUniqueIdMap().FirstOrDefault( 
            m => m.Value.mtrlInvCode1 == mapInvCode || m.Value.mtrlInvCode2 == mapInvCode ));  

        // The recipe sits in the lv1 slot of its clazz, as initCategoryList files it. A recipe
        // above the hero's level is not listed, and then nothing is selected.
        int lv1inx = v.Value.clazz - 1;
        var lv1 = lv1CategoryArr[lv1inx];
        //lv2
        var lv2 = lv1.lv2CategoryArr.FirstOrDefault(
            m => {
                return m.lv3CategoryArr.Any(m2 => { return m2.invFormulaInfo.mtrlInvCode1 == mapInvCode || m2.invFormulaInfo.mtrlInvCode2 == mapInvCode; }) ;
            }
            ) ;
        if (lv2 == null) return;

        var lv3 = lv2.lv3CategoryArr.FirstOrDefault(m => m.invFormulaInfo.mtrlInvCode1 == mapInvCode || m.invFormulaInfo.mtrlInvCode2 == mapInvCode);

        onClickLv3BtnCallback(lv3.invFormulaInfo);
    }
    
	private void initCategoryList()
	{
        // When the tree is rebuilt, the old group and recipe buttons are destroyed first. On the
        // first call every entry is null and is skipped.
        if (null != lv1CategoryArr)
        {
            foreach (var lv1 in lv1CategoryArr)
            {
                if (null == lv1) continue;

                foreach (var lv2 in lv1.lv2CategoryArr)
                {
                    Destroy(lv2.btn.gameObject);
                    lv2.lv3CategoryArr.DestroyAll(m => m.btn);
                }
            }            
        }

        confInfoTotalArr = new List<InvFormulaConf.Info>[] {
            new List<InvFormulaConf.Info>(),
            new List<InvFormulaConf.Info>(),
            new List<InvFormulaConf.Info>(),
            new List<InvFormulaConf.Info>(),
            new List<InvFormulaConf.Info>(),
            new List<InvFormulaConf.Info>(),
        };
        
        // Pet names of exclusive recipes, gathered for tab 5's groups.
        var petNamesI = new List<string>();
        // init lv2 or lv3
        foreach (var kv in MoeOfLegends.Util.confMan.invFormulaConf.getUniqueIdMap().Values)
        {
            // A formula with no unlock entry is logged and skipped. A formula whose required level
            // is above the hero's is skipped silently.
            if (!MoeOfLegends.Util.confMan.invFormulaUnlockConf.getUniqueIdMap().ContainsKey(kv.id)) 
            {
                Debug.LogError("Not find inv formula unlock config table data! " + kv.id);
            }
            else if (meetFormulaUnlockLv(kv.id)) 
            {
                confInfoTotalArr[kv.clazz - 1].Add(kv);
                if (kv.clazz == 6 && kv.finalInvCode / 1000000 == 15) {
                    string petName = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(MOLStorage.getExclusiveEquipPetId(kv.finalInvCode)).name;
                    petNamesI.Add(petName);
                }
            }
        }
        
        /* sorted */
        petNamesI = petNamesI.Distinct(m => m).ToList();
        // Hero types occupy group indexes 0..5, and pet names follow from index 6.
        petNamesI.InsertRange(0, heroType);
        for (int i = 0; i < confInfoTotalArr.Length; i++)
        {
            // Each tab's recipes are ordered by the base item id that getInfoById returns for
            // finalInvCode.
            confInfoTotalArr[i] = confInfoTotalArr[i].HOrderBy(m => {
                InvBaseConf.Info invBaseInfo = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(m.finalInvCode);
                return invBaseInfo.id;
            }).ToList();
        }

        // A single buffer is reused for every group. It is cleared per group and copied with
        // ToArray at the end.
        List<SmithySynthesisLv3Item> lv3Children = new List<SmithySynthesisLv3Item>();
        for (int i = 0; i < confInfoTotalArr.Length; i++)
        {
            lv1CategoryArr[i] = new SmithySynthesisLv1Item(this);

            var lv2Names    = CATEGORY_LV2_NAME_ARR[i];
            if (i == 5) {
                lv2Names = petNamesI.ToArray();
            }

            // init lv2
            SmithySynthesisLv2Item[] lv2Children = new SmithySynthesisLv2Item[lv2Names.Length];
            for (int j = 0; j < lv2Children.Length; j++)
            {
                lv3Children.Clear();
                // init lv2 item
                lv2Children[j]          = new SmithySynthesisLv2Item();
                // Each group gets a button even if no recipe matches. Empty groups are hidden
                // later by refreshCategoryLv2List.
                var lv2Btn              = createCategoryLv2Btn(i, j, lv2Children[j]);                
                lv2Children[j].labelName = lv2Names[j];

                // init lv3
                for (int k = 0; k < confInfoTotalArr[i].Count; k++)
                {
                    var conf            = confInfoTotalArr[i][k];
                    var idx             = calcCategoryLv2Index(i, conf.finalInvCode);
                    // && binds tighter than ||, so tab 5 accepts a recipe either by hero-type code
                    // (only for j < 6) or by the pet name equal to this group's label. Other tabs
                    // accept it when calcCategoryLv2Index equals j.
                    if ((i != 5 && idx == j) || (i == 5 && (j < 6 && conf.finalInvCode / 1000 == heroTypeIndex[j] + 16000 || conf.finalInvCode / 1000000 == 15 && 
                        MoeOfLegends.Util.confMan.invBaseConf.getInfoById(MOLStorage.getExclusiveEquipPetId(conf.finalInvCode)).name == lv2Children[j].labelName))) {
                        var lv3Item         = new SmithySynthesisLv3Item();
                        // The recipe's position is its count within this group, which gives names
                        // like category_0_1_item_2.
                        var lv3Btn          = createCategoryLv3Btn(i, j, lv3Children.Count, lv3Item);

                        if (!MoeOfLegends.Util.confMan.invBaseConf.getUniqueIdMap().ContainsKey(conf.finalInvCode)) {
                            Debug.LogError("not find table data: " + conf.finalInvCode);
                        }

                        var invBaseInfo     = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(conf.finalInvCode);
                        lv3Item.init(lv2Children[j], lv3Btn, conf, invBaseInfo);
                        // The icon load is deferred to the callback. invBaseInfo and lv3Btn are
                        // declared inside the loop, so each closure keeps its own recipe.
                        lv3Item.loadImgResourceCallback = () => {
                            Util.resMan.loadResource("prefabs/icons/" + invBaseInfo.iconFileName, invBaseInfo.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(lv3Btn.contentSpr, invBaseInfo.iconSpriteName), "Icon");
                        };
                        lv3Btn.showContent();
                        // Recipe buttons are reparented next to the group buttons so that
                        // lv2CategoryPositionSort can stack both in one column.
                        lv3Btn.transform.parent = lv2Btn.CachedTr.parent;
                        lv3Item.btn         = lv3Btn;
                        lv3Children.Add(lv3Item);
                    }
                }

                lv2Children[j].init(lv1CategoryArr[i], lv2Btn, lv3Children.ToArray());
            }

            lv1CategoryArr[i].lv2CategoryArr = lv2Children;
        }
        // Collapses every group, then runs the tab handler with the same tab as old and new. The
        // handler returns early unless setupIsOver is already true.
        foldAllCate();
        onTabTypesChanged(leftTypeSubTab.tabs[leftTypeSubTab.SelectedIndex], leftTypeSubTab.tabs[leftTypeSubTab.SelectedIndex]);
    }

	private void foldAllCate()
	{
		// Passes the current filter value and false for both other flags to every group of every
		// tab.
		System.Array.ForEach(lv1CategoryArr,m=>{
			System.Array.ForEach(m.lv2CategoryArr,m2=>{
				m2.select(canMakeFilterTog.value,false,false);
			});
		});
	}

	/// <summary>
	/// Equality counts as met. With requireLevel 30, a level 30 hero unlocks the formula.
	/// </summary>
	private bool meetFormulaUnlockLv(int key)
	{
		bool ret = false;
		InvFormulaUnlockConf.Info unlockInfo = MoeOfLegends.Util.confMan.invFormulaUnlockConf.getInfoById(key);
		if (unlockInfo.requireLevel <= Util.gameMan.hero.level) {
			ret = true;
		}
		return ret;
	}

	private NGUIExtraIconButton createCategoryLv2Btn(int parentIdx,int currInx,object userData)
	{
        // UserData holds the group item, which onBtnCategoryLv2Clicked and the spacing rule read
        // back.
        var btn = Instantiate(categoryLv2Template) as NGUIExtraIconButton;
		btn.CachedTr.Set(categoryLv2Template.CachedTr);
        btn.name = string.Format("category_{0}_{1}", parentIdx, currInx);
		btn.UserData = userData;
		btn.clickCallbacks.Add(onBtnCategoryLv2Clicked);
		return btn;
	}

	private NGUIExtraIconButton createCategoryLv3Btn(int lv1Inx,int lv2Inx,int currInx,object userData)
	{
        // No click handler is attached here. refreshCategoryLv2List adds onBtnCategoryLv3Clicked
        // after clearing the list, so handlers do not stack.
        var btn = Instantiate(categoryLv3Template) as NGUIExtraIconButton;
		btn.CachedTr.Set(categoryLv3Template.CachedTr);
        btn.name = string.Format("category_{0}_{1}_item_{2}", lv1Inx, lv2Inx, currInx);
		btn.UserData = userData;

		return btn;
	}

	/// <summary>
	/// The result is the group slot a recipe falls in. A value matching no slot leaves the recipe
	/// unlisted.
	/// </summary>
	private int calcCategoryLv2Index(int categoryIndex, int finalInvCode)
	{
		int ret = -1;
		switch (categoryIndex)
		{
		case 0:
			// For example, 10305: 10305 % 10000 = 305, / 100 = 3, minus 2 gives slot 1.
			ret						        = finalInvCode % 10000 / 100 - 2;
			break;
		case 1:
			// For example, 52345: 52345 / 10000 = 5, % 10 = 5, minus 1 gives slot 4.
			ret						        = finalInvCode / 10000 % 10 - 1;
			break;
		case 4:
			ret						        = MOLStorage.getPetQuality(finalInvCode) - 2;
			break;
		// Tabs with a single group put every recipe in slot 0. Tab 5 is matched separately and
		// does not use this value.
		default:
			ret						        = 0;
			break;
		}
		return ret;
	}

	private void lv2CategoryPositionSort(Vector2 centerPoint, SmithySynthesisLv1Item selectionLv1Category)
	{
		var children                            = new List<NGUIExtraIconButton>();
		
		var childArr                            = selectionLv1Category.lv2CategoryArr;
		// Only active buttons are collected, in tree order, each group followed by its visible
		// recipes.
		for (int i = 0; i < childArr.Length; i++)
		{
			if (!childArr[i].btn.gameObject.activeSelf)
				continue;

			children.Add(childArr[i].btn);
			for (int j = 0; j < childArr[i].lv3CategoryArr.Length; j++)
			{
				SmithySynthesisLv3Item lv3item      = childArr[i].lv3CategoryArr[j];
				if (!lv3item.btn.gameObject.activeSelf)
					continue;

				children.Add(lv3item.btn);
			}
		}

		var sortOp                              = new GridSortOperation<NGUIExtraIconButton>();
		Vector2 lv2Spacing                      = new Vector2(0f, -65f);
		Vector2 lv3Spacing                      = new Vector2(0f, -75f);
		sortOp.oriPos                           = centerPoint;
		sortOp.spacing                          = lv2Spacing;
		sortOp.otherSideNum                     = 1;
		// The gap after an item is 65 when both it and the next item are groups, or when it is
		// last. Otherwise it is 75, so a group followed by a recipe gets 75.
		sortOp.otherSpacingCond                 = (item, nextItem) => {
			if (null == nextItem)
				return lv2Spacing;

			var lv2Item                         = item.UserData as SmithySynthesisLv2Item;
			var lv2Next                         = nextItem.UserData as SmithySynthesisLv2Item;
			if (null != lv2Item && null != lv2Next)
				return lv2Spacing;
			else
				return lv3Spacing;
		};
		sortOp.hOrVAxis                         = 1;

		children.PositionGridSort(sortOp);
	}

	public void refreshCategoryLv2List(bool foldAll = false)
	{
		// Uses the tab currently selected in the tab control.
		refreshCategoryLv2List(lv1CategoryArr[leftTypeSubTab.SelectedIndex], foldAll);
	}

	public void refreshCategoryLv2List(SmithySynthesisLv1Item lv1Category, bool foldAll = false)
	{
		// Every button of every tab is hidden and reset first, so switching tabs leaves nothing
		// from the previous tab visible.
		for (int i = 0; i < lv1CategoryArr.Length; i++)
		{
			for (int j = 0; j < lv1CategoryArr[i].lv2CategoryArr.Length; j++)
			{
				var lv2Category         = lv1CategoryArr[i].lv2CategoryArr[j];

				lv2Category.toggle      = false;
				lv2Category.btn.CachedGo.SetActive(false);
				lv2Category.btn.showFrame(false);
				System.Array.ForEach(lv2Category.lv3CategoryArr, m =>
				{
					m.btn.CachedGo.SetActive(false);
				});
			}
		}

		lv1Category.lv2CategoryArr.ForEach(m =>
		{
			// A group with no recipes stays hidden.
			if (m.lv3CategoryArr.Length > 0)
				m.btn.CachedGo.SetActive(true);
		});

		if (foldAll)
		{
            System.Array.ForEach(lv1Category.lv2CategoryArr, m =>
            {
                m.select(canMakeFilterTog.value,false,false);
            });
		}

		for (int i = 0; i < lv1Category.lv2CategoryArr.Length; i++)
		{
			lv1Category.lv2CategoryArr[i].refreshTxtTip();
			for (int j = 0; j < lv1Category.lv2CategoryArr[i].lv3CategoryArr.Length; j++)
			{
                SmithySynthesisLv3Item lv3Category  = lv1Category.lv2CategoryArr[i].lv3CategoryArr[j];
                lv3Category.refreshTxtTip();
				lv3Category.btn.clickCallbacks.Clear();
				lv3Category.btn.clickCallbacks.Add(onBtnCategoryLv3Clicked);

				lv1Category.lv2CategoryArr[i].lv3CategoryArr[j] = lv3Category;
			}
		}
		
		// When not folding, the stored group is reselected with both flags true, all its recipes
		// are dimmed, and only the stored recipe is highlighted.
		if (null != currSelectionLv1)
		{
			if (null != currSelectionLv1.currSelection)
			{
				if (null != currSelectionLv1.currSelection.currSelection)
				{
					if (!foldAll)
					{
						try {
							currSelectionLv1.currSelection.select(canMakeFilterTog.value,true,true);
						}catch {}
						System.Array.ForEach(currSelectionLv1.currSelection.lv3CategoryArr, m =>
						{
							m.activeDisplay(false);
						});
						currSelectionLv1.currSelection.currSelection.activeDisplay(true);
					}
				}
			}
		}
		
		if (foldAll)
		{
			scrollView.ResetPositionEx();
		}

        // The layout runs last, after visibility is final, because it skips inactive buttons.
        lv2CategoryPositionSort(new Vector2(0f, -8f), lv1Category);
	}
	
	private void onTabTypesChanged(NGUIExtraControl oldTab,NGUIExtraControl newTab)
	{
        if (!setupIsOver)
            return;

        int idx = leftTypeSubTab.getTabIndex(newTab);
		// The tab index doubles as the index into lv1CategoryArr.
		currSelectionLv1 = lv1CategoryArr[idx];
        refreshCategoryLv2List(currSelectionLv1, true);
		// When old and new are the same valid tab, as in initCategoryList, the callback still
		// fires.
		if (leftTypeSubTab.getTabIndex(oldTab) > -1 && null != onClickOtherBtnCallback)
			onClickOtherBtnCallback();

	}

	private void onTogCanMakeStateChanged(NGUIExtraControl sender,bool state)
	{
        if (!isInited)
            return;
		
		// Before any tab was handled, the selected tab is used instead.
		refreshCategoryLv2List(null == currSelectionLv1 ? lv1CategoryArr[leftTypeSubTab.SelectedIndex] : currSelectionLv1, true);
	}

    public void onBtnCategoryLv2Clicked(NGUIExtraControl sender)
    {
        var lv2Category = sender.UserData as SmithySynthesisLv2Item;
        // Siblings come from the group's own parent, not from currSelectionLv1.
        var lv2Siblings = lv2Category.parent.lv2CategoryArr;
        
        if (null == currSelectionLv1)
            currSelectionLv1 = lv1CategoryArr[0];

        currSelectionLv1.currSelection = lv2Category;

        // Every sibling is dimmed and has its recipes hidden. Siblings other than the clicked
        // group are closed, so clicking the open group again flips it shut.
        for (int i = 0; i < lv2Siblings.Length; i++)
        {
            if (lv2Siblings[i] != lv2Category)
            {
                lv2Siblings[i].toggle = false;
            }
            lv2Siblings[i].activeDisplay(false);
            System.Array.ForEach(lv2Siblings[i].lv3CategoryArr, m =>
            {
                m.trySetActive(false, false);
                m.activeDisplay(false);
            });
        }

        lv2Category.toggle = !lv2Category.toggle;
        lv2Category.select(canMakeFilterTog.value ,lv2Category.toggle, lv2Category.toggle);
        // The scroll view only centres on the group when it is expanded.
        lv2Category.btn.GetComponent<NGUIExtraCenterOnClick>().isEnable = lv2Category.toggle;

        // The scroll is reset and the layout rerun before the click, so centring uses the new
        // positions.
        scrollView.ResetPosition();
        lv2CategoryPositionSort(new Vector2(0f, -8f), lv2Category.parent);

        lv2Category.btn.GetComponent<NGUIExtraCenterOnClick>().Click();

        if (null != onClickOtherBtnCallback)
            onClickOtherBtnCallback();
    }
    
    public void onBtnCategoryLv3Clicked(NGUIExtraControl sender)
	{
		var clickedBtn				            = sender as NGUIExtraButton;
		var lv3Category				            = clickedBtn.UserData as SmithySynthesisLv3Item;
		
		// Dims the whole tab, parent of the parent group, then highlights the clicked recipe.
		lv3Category.parent.parent.activeDisplay(false);
		lv3Category.activeDisplay(true);

		// Stored so that a later non-folding refresh can restore this highlight.
		currSelectionLv1.currSelection.currSelection = lv3Category;

		if (null != onClickLv3BtnCallback)
		{
			onClickLv3BtnCallback(lv3Category.invFormulaInfo);
        }
	}
}
