/*
 * Shows a second reward preview with the same three-slot layout but a different hard-coded loot
 * id. initialize looks up child controls whose names end in the slot index and sends their clicks
 * to the inventory handler. starting hides all slots first, then fills slots 0 to 2 in order. It
 * reads the first three loot entries, so the configured entry must contain at least three.
 */
using System;

public sealed class SocialWeiBoItem : NGUIExtraSubWidget
{
    #region UI元件

    public NGUIExtraIconButton[] rewardSlots = new NGUIExtraIconButton[3];
    #endregion

    #region 方法

    public void freshRewardItem()
    {
        for (int i = 0; i < rewardSlots.Length; i++)
        {
            rewardSlots[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// idx must be a valid slot index. Each call reactivates the slot, sets its quality-coloured
    /// frame and name, then starts the icon load.
    /// </summary>
    public void setRewardItem(int idx, int invCode, long invCount)
    {
        rewardSlots[idx].gameObject.SetActive(true);
        rewardSlots[idx].UserData = invCode;

        InvBaseConf.Info invInfo = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(invCode);

        rewardSlots[idx].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invInfo.quality);
        rewardSlots[idx].showFrame(true);
        rewardSlots[idx].txtLayers[0].text = invInfo.name;
        // A count above one is printed; one or less leaves the count text empty.
        if (invCount > 1)
        {
            rewardSlots[idx].txtLayers[1].text = invCount.ToString();
        }
        else
        {
            rewardSlots[idx].txtLayers[1].text = string.Empty;
        }

        // The icon arrives later through onUISpriteLoaded. The asset name is the icon file name
        // with ".unity3d" removed, and the bundle lives under "prefabs/icons/".
        MoeOfLegends.Util.resMan.loadResource("prefabs/icons/" + invInfo.iconFileName, invInfo.iconFileName.Replace(".unity3d", string.Empty)
            , typeof(UIAtlas), 0, MoeOfLegends.Util.onUISpriteLoaded, new MoeOfLegends.Util.UISpriteLoadedUserData(rewardSlots[idx].contentSpr, invInfo.iconSpriteName), "Icon");
    }

    #endregion

    #region NGUIExtraSubWidget

    protected override void initialize()
    {
        base.initialize();
        for (int i = 0; i < rewardSlots.Length; i++)
        {
            rewardSlots[i] = this.getChildControl<NGUIExtraIconButton>("btn_reward_slot_" + i, 0, null, false);
            rewardSlots[i].clickCallbacks.Add(MOLStorage.onBtnInventoryClicked);
        }
    }

    protected override void starting()
    {
        base.starting();

        // Hiding first clears any slot left visible from a previous start before the three rewards
        // are set.
        freshRewardItem();
        var testinfos = MoeOfLegends.Util.confMan.invLootConf.getInfoById(41000002);
        setRewardItem(0, testinfos[0].invId,  testinfos[0].count);
        setRewardItem(1, testinfos[1].invId, testinfos[1].count);
        setRewardItem(2, testinfos[2].invId, testinfos[2].count);
    }

    protected override void terminate()
    {
        base.terminate();
    }

    #endregion

    #region 私有方法

    private void onBtnFooClicked(NGUIExtraControl sender)
    {

    }

    #endregion
}
