/*
 * Lets the player choose how many of one card to spend on upgrading a pet. The minus and plus
 * buttons move currSelectNum between 0 and the owned count, and each press updates the count label
 * and calls onChangeBtnClick. The plus button refuses when the pet has no further upgrade, or when
 * the stars already selected reach what the pet still needs up to its last upgrade. Stars per card
 * come from the card's quality; the remaining need comes from walking the upgrade chain, where
 * each next form's inventory code is the current code plus 1000000.
 */
using UnityEngine;
using System;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class PetUpgradeCardItem
    : NGUIExtraSubWidget
{
    public NGUIExtraIconButton iconBtn;
    public NGUIExtraButton subBtn;
    public NGUIExtraButton addBtn;
    public UILabel numLab;
    public UILabel nameLab;


    public InventoryInfo cardInvInfo;
    public InventoryInfo petInvInfo;
    public Action onChangeBtnClick;
    /// <summary>
    /// Not reset by setup, so the label shows whatever count was selected before.
    /// </summary>
    public long currSelectNum;
    public long ownCardNum;

    public enum AddOrSub
    {
        Add,
        Sub
    }

    /// <summary>
    /// Worth of the current selection in stars; for example, 3 cards at 5 stars each give 15.
    /// </summary>
    public long totalStar
    {
        get
        {
            return calcCardTotalStar(cardInvInfo.InvCode, currSelectNum);
        }
    }

    // 当前进化星消耗
    PetUpgradeStarConf.Info upgradeStarInfo
    {
        get
        {
            PetUpgradeStarConf.Info starInfo = Util.confMan.petUpgradeStarConf.getInfoByQuality(Util.confMan.invBaseConf.getInfoById(
            petInvInfo.InvCode).quality);
            return starInfo;
        }
    }

    // 宠物是否已无下一级进化
    bool IsMaxUpgrade
    {
        get
        {
            return !hasNextUpgrade(petInvInfo.InvCode);
        }
    }

    protected override void initialize()
    {
        base.initialize();
        if (iconBtn == null)
        {
            iconBtn = this.getChildControl<NGUIExtraIconButton>("btn_icon");
        }

        if (subBtn == null)
        {
            subBtn = this.getChildControl<NGUIExtraButton>("btn_sub");
        }
        subBtn.clickCallbacks.Add(onSubBtnClicked);

        if (addBtn == null)
        {
            addBtn = this.getChildControl<NGUIExtraButton>("btn_add");
        }
        addBtn.clickCallbacks.Add(onAddBtnClicked);

        if (numLab == null)
        {
            numLab = this.getChildControl<UILabel>("lab_num");
        }

        if (nameLab == null)
        {
            nameLab = this.getChildControl<UILabel>("lab_name");
        }
    }

    /// <summary>
    /// Fills the name, the quality frame color and the icon from the card's base config, and takes
    /// ownCardNum from the card entry's Count.
    /// </summary>
    public void setup(InventoryInfo cardInvInfo, InventoryInfo petInvInfo)
    {
        this.cardInvInfo = cardInvInfo;
        this.petInvInfo = petInvInfo;
        InvBaseConf.Info currInfo;
        currInfo = Util.confMan.invBaseConf.getInfoById(cardInvInfo.InvCode);

        nameLab.text = OtherExMethod.getNameWithQualityColor(currInfo);
        iconBtn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)currInfo.quality);
        iconBtn.showFrame(true);

        Util.resMan.loadResource("prefabs/icons/" + currInfo.iconFileName, currInfo.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(iconBtn.contentSpr, currInfo.iconSpriteName), "Icon");
        iconBtn.showContent(true);

        ownCardNum = cardInvInfo.Count;
        numLab.text = string.Format("{0}/{1}", currSelectNum, ownCardNum);
    }

    #region 进化星数计算

    // 返回Next宠物是否存在
    private bool hasNextUpgrade(int invCode)
    {
        PetUpgradeConf.Info info;
        return getPetNextUpgrade(invCode, out info);
    }

    // 获得下一个进化宠物配置
    private bool getPetNextUpgrade(int invCode, out PetUpgradeConf.Info nextLvUpgrade)
    {
        // Returns true only when the upgrade config has a row for this pet type at the next
        // quality and an item with code invCode + 1000000 exists; in that case nextLvUpgrade holds
        // that row.
        bool r = false;
        nextLvUpgrade = null;
        PetUpgradeConf.JoinKey joinKey = new PetUpgradeConf.JoinKey(MOLStorage.getPetType(invCode), MOLStorage.getPetQuality(invCode) + 1);
        if (Util.confMan.petUpgradeConf.getJoinMap().ContainsKey(joinKey))
        {
            if (Util.confMan.invBaseConf.getUniqueIdMap().ContainsKey(invCode + 1000000))
            {
                nextLvUpgrade = Util.confMan.petUpgradeConf.getInfoByJoin(joinKey);
                r = true;
            }
        }
        return r;
    }

    // 距当前宠物满级，还需要进化所需星星数
    // invCode: 宠物
    // currStar: 宠物当前星数
    private long getToMaxUpgradeTotalStar(int invCode, long currStar)
    {
        // Example: the next upgrade costs 10 stars and the pet has 4, the one after costs 20, and
        // there is none beyond: 10 - 4 + 20 = 26. A pet with no next upgrade returns 0.
        long r = 0;
        PetUpgradeConf.Info currLvUpgrade = null;
        int tmpInvCode = invCode;

        // 减当前宠物多余进化星消耗
        if (getPetNextUpgrade(tmpInvCode, out currLvUpgrade))
        {
            r = currLvUpgrade.costStars - currStar;
            // Each step moves to the next form's code, so the loop ends at the first form that has
            // no further upgrade.
            tmpInvCode += 1000000;
        }

        //  累计之后进化星消耗
        while (getPetNextUpgrade(tmpInvCode, out currLvUpgrade))
        {
            r += currLvUpgrade.costStars;
            tmpInvCode += 1000000;
        }
        return r;
    }

    // 计算卡片值
    private long calcCardTotalStar(int cardInvCode, long selectNum)
    {
        InvBaseConf.Info currInfo = Util.confMan.invBaseConf.getInfoById(cardInvCode);
        PetUpgradeStarConf.Info starInfo = Util.confMan.petUpgradeStarConf.getInfoByQuality(currInfo.quality);
        return starInfo.star * selectNum;
    }

    #endregion

    private void onSubBtnClicked(NGUIExtraControl sender)
    {
        // Never goes below 0; the label and the owner callback still update when the count did not
        // change.
        currSelectNum = Math.Max(0, currSelectNum - 1);

        numLab.text = string.Format("{0}/{1}", currSelectNum, ownCardNum);
        if (onChangeBtnClick != null)
        {
            onChangeBtnClick();
        }
    }

    private void onAddBtnClicked(NGUIExtraControl sender)
    {
        if (IsMaxUpgrade)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("Already max quality"), Color.clear, Color.clear);
        }
        else
        {
            // Refuse one more card once the selected stars already reach the total needed to reach
            // the top quality.
            if (calcCardTotalStar(cardInvInfo.InvCode, currSelectNum) >= getToMaxUpgradeTotalStar(petInvInfo.InvCode, petInvInfo.Star))
            {
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Already more than enough, the hero quality to burst!"), Color.clear, Color.clear);
            }
            else
            {
                // The check above uses the count before adding, so the last accepted card can
                // overshoot. At 5 stars per card with 12 needed, 2 cards (10) allow a third (15),
                // and then 15 >= 12 refuses. Math.Min also caps the count at the number owned.
                currSelectNum = Math.Min(ownCardNum, currSelectNum + 1);
            }
        }

        numLab.text = string.Format("{0}/{1}", currSelectNum, ownCardNum);
        if (onChangeBtnClick != null)
        {
            onChangeBtnClick();
        }
    }
}
