/*
 * Social hub panel with a close button and a function tab bar. initialize finds any control not
 * already assigned and attaches its handler, then preselects index 2. It also shows a marker on
 * tab 3 while a friend invitation reward is pending. Choosing tab 0, 1 or 3 loads the friend panel
 * and sets it up with that same index. Tab 2 opens nothing.
 */
using UnityEngine;

public sealed class SocialContactPanel : NGUIExtraWidget
{
    #region UI元件

    public NGUIExtraButton closeBtn;
    public NGUIExtraTab funcTab;
    #endregion

    #region NGUIExtraWidget

    protected override void initialize()
    {
        base.initialize();

        if (closeBtn == null)
        {
            closeBtn = this.getChildControl<NGUIExtraButton>("btn_close", 0, null, false);
        }
        // Added on every initialize call, so a second call would register the close handler twice.
        closeBtn.clickCallbacks.Add(onBtnCloseClicked);

        if (funcTab == null)
        {
            funcTab = this.getChildControl<NGUIExtraTab>("tab_functions", 0, null, false);
        }
        funcTab.onTabChangeE += onBtnFunctionTabChanged;
        funcTab.selectedIndex = 2;
        // The marker reflects hasInvitationReward only at initialization and is not refreshed
        // afterwards.
        funcTab.tabs[3].transform.FindAllChild("spr_mark").gameObject.SetActive(MoeOfLegends.Util.gameMan.friend.hasInvitationReward);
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
    #endregion

    #region 私有方法

    private void onBtnFunctionTabChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
    {
        int tabIndex = funcTab.getTabIndex(newTab);

        switch (tabIndex)
        {
            case 0:
                // The load callback casts the widget to FriendPanel and passes the tab index, so
                // the friend panel opens on the matching page.
                MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading(
                    "UI/panel_friend", "panel_friend", w => { (w as FriendPanel).setup(0, false); }, "FunctionWidget");
                break;
            case 1:
                MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading(
                    "UI/panel_friend", "panel_friend", w => { (w as FriendPanel).setup(1, false); }, "FunctionWidget");
                break;
            case 2:
                break;
            case 3:
                MoeOfLegends.Util.nguiExtraMan.showWidgetWithLoading(
                 "UI/panel_friend", "panel_friend", w => { (w as FriendPanel).setup(3, false); }, "FunctionWidget");
                break;
        }
    }

    private void onBtnCloseClicked(NGUIExtraControl sender)
    {
        // Closing removes the whole widget through the manager rather than hiding it.
        MoeOfLegends.Util.nguiExtraMan.destroyWidget(this);
    }
    #endregion
}
