/*
 * Builds and drives the character screen. On initialize it resolves its exported widgets, looking
 * up any that are null by child name, and clones the equipment sub-panel from a template under the
 * "equipment" transform. When it starts, it refreshes the attribute panel and the experience and
 * level labels from the game manager. The function tab then swaps between the attribute and
 * backpack views, or opens the separate skill, dress and pet widgets. Closing destroys the widget.
 */
using Fenbemex;
using MoeOfLegends;
using UnityEngine;
using Convert = System.Convert;
using Object = UnityEngine.Object;

/// <summary>
/// 角色面板(开启条件:默认,关闭条件:关闭角色界面时)
/// </summary>
public sealed class RolePanel : NGUIExtraWidget
{
	// [EXPORT]
	public EquipmentSubPanel equipmentPanelTemplate;
	public Transform equipmentTr;
	public NGUIExtraButton closeBtn;
	public EquipmentSubPanel equipmentPanel;
	public RoleBackpackSubPanel backpackPanel;
	public AttributeSubPanel attrPanel;
	public NGUIExtraTab funcTab;
	public UILabel expLab;
	public UILabel levelLab;
	public UISlider expSld;
	
    protected override void initialize()
    {
        base.initialize();
		
		// A reference set in the inspector is kept; only null ones are looked up by child name, so
		// these names must match the prefab hierarchy.
		if (closeBtn == null)
			closeBtn = getChildControl<NGUIExtraButton>("btn_close");
		closeBtn.clickCallbacks.Add(onBtnCloseClicked);

        // Without a template or an "equipment" transform, only an error is logged, and
        // equipmentPanel keeps whatever the inspector gave it; the tab handler later calls into
        // equipmentPanel.
        if (equipmentPanelTemplate != null)
        {
            if (equipmentTr == null)
                equipmentTr = Util.getChildBone(CachedTr, "equipment");
            if (equipmentTr != null)
            {
                //装备栏
                equipmentPanel = Object.Instantiate(equipmentPanelTemplate) as EquipmentSubPanel;
                equipmentPanel.name = equipmentPanelTemplate.name;
                equipmentPanel.CachedTr.parent = equipmentTr;
                equipmentPanel.CachedTr.localPosition = Vector3.zero;
                equipmentPanel.setup(true, Util.gameMan.player.id, true);
            }
            else
                Debug.LogError("Can't find equipment transform.");
        }
        else
            Debug.LogError("You must set equipment panel template.");

		//背包
        if (backpackPanel == null)
            backpackPanel = getChildControl<RoleBackpackSubPanel>("backpack");

        //属性栏
        if (attrPanel == null)
            attrPanel = getChildControl<AttributeSubPanel>("attribute");

        //功能页签
        if (funcTab == null)
            funcTab = getChildControl<NGUIExtraTab>("tab_functions");
        // Tab changes are routed by index to onBtnFunctionTabChanged, so the tab order in the
        // prefab decides which view each tab opens.
        funcTab.onTabChangeE += onBtnFunctionTabChanged;

        if (expLab == null)
            expLab = getChildControl<UILabel>("lab_exp");
        if (levelLab == null)
            levelLab = getChildControl<UILabel>("lab_level");
        if (expSld == null)
            expSld = getChildControl<UISlider>("sld_exp");
    }

    protected override void starting()
    {
        base.starting();

        //更新角色属性
        attrPanel.setup(true, Util.gameMan.player.id);

        // The token value at index 6 is shown against the requireEXP of the hero's current level;
        // for example, 150 and 600 give "150/600" and a slider at 0.25.
        MobLevelupConf.Info levelupInfo = Util.confMan.mobLevelupConf.getInfoByLevel(Util.gameMan.hero.level);
        expLab.text = string.Format("{0}/{1}", Util.gameMan.tokens.values[6],
                                      levelupInfo.requireEXP);
        // A requireEXP of zero or less would make the division meaningless, so the slider is set
        // to empty instead.
        if (levelupInfo.requireEXP > 0)
            expSld.value = Util.gameMan.tokens.values[6] / (float)levelupInfo.requireEXP;
        else
            expSld.value = 0;
        levelLab.text = string.Format("Lv.{0}", Util.gameMan.hero.level.ToString());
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

    /// <summary>
    /// Indices 0 and 1 swap the two in-panel views and set the equipment icon buttons the same way;
    /// index 1 also enables dragging on the equipment panel. Indices 2 to 4 open a separate widget
    /// through nguiExtraMan with the "FunctionWidget" argument, and any other index does nothing.
    /// </summary>
    private void onBtnFunctionTabChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
    {
        int tabIndex = funcTab.getTabIndex(newTab);
        switch (tabIndex)
        {
            case 0://属性
                attrPanel.CachedGo.SetActive(true);
                backpackPanel.CachedGo.SetActive(false);
                equipmentPanel.setIconBtnsActive(true,false,true);
                break;
            case 1://背包
                attrPanel.CachedGo.SetActive(false);
                backpackPanel.CachedGo.SetActive(true);
                equipmentPanel.setIconBtnsActive(true,false,true);
                equipmentPanel.canDrag = true;
                break;
            case 2://技能
                Util.nguiExtraMan.showWidget("UI/panel_skill", "panel_skill", "FunctionWidget");
                break;
            case 3://时装
                Util.nguiExtraMan.showWidget("UI/panel_dress", "panel_dress", "FunctionWidget");
                break;
            case 4://宠物
                // The pet widget opens only when storage holds at least one PET-slot inventory;
                // otherwise a localized notice is shown.
                if (Util.gameMan.storage.getInventories(MOLStorage.SlotType.PET).Count > 0)
                    Util.nguiExtraMan.showWidget("UI/panel_pet", "panel_pet", "FunctionWidget");
                else
                    Util.nguiExtraMan.uiNotice.showNotice(Util._("There is no pet in your party"), Color.clear,Color.clear);
                break;
        }
    }

    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.destroyWidget(this);
    }
}
