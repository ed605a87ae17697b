/*
 * Third-level synthesis entry for one formula. It counts how many bag items match each of the
 * formula's up to four materials and derives how many times the formula can be made. That count
 * drives the button label and decides whether the button may show in filter mode. Images load
 * lazily through a callback supplied by the owner.
 */
using System;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod.IOSSafeLinq;
using System.Collections.Generic;

public sealed class SmithySynthesisLv3Item
{
    #region 公开字段

    public NGUIExtraIconButton btn;
    public InvFormulaConf.Info invFormulaInfo;
    public InvBaseConf.Info invBaseInfo;
    /// <summary>
    /// Optional; when it is null, loadImg does nothing.
    /// </summary>
    public Action loadImgResourceCallback;
    public SmithySynthesisLv2Item parent;
    #endregion

    #region 构造

    public SmithySynthesisLv3Item() { }

    #endregion

    #region 方法

    public void loadImg()
    {
        if (loadImgResourceCallback != null)
        {
            loadImgResourceCallback();
        }
    }

    public void init(SmithySynthesisLv2Item parent, NGUIExtraIconButton btn, InvFormulaConf.Info invFormulaInfo, InvBaseConf.Info invBaseInfo)
    {
        this.parent = parent;
        this.btn = btn;
        this.invFormulaInfo = invFormulaInfo;
        this.invBaseInfo = invBaseInfo;
    }

    /// <summary>
    /// Returns four per-slot bag totals in material order, with zero for slots whose material code
    /// is not positive.
    /// </summary>
    public int[] getSynthesisDetailCount()
    {
        return formulaMakeCount(invFormulaInfo).Value;
    }

    public bool canSynthesis()
    {
        return getSynthesisCount() > 0;
    }

    public void activeDisplay(bool isActive)
    {
        btn.showFrame(isActive);
    }

    public void refreshTxtTip()
    {
        // The green count appears only when at least one synthesis is possible. Exclusive
        // equipment shows its required level on a second line under the name.
        string synthesisTip = canSynthesis() ? string.Format("({0})", getSynthesisCount()) : string.Empty;
        string name = MOLStorage.isExclusiveEquip(invBaseInfo.id) ? string.Format("{1}\n Lv.{0}", invBaseInfo.requireLevel, invBaseInfo.name) : invBaseInfo.name;
        btn.textLab.text = string.Format("[{0}]{1}[-][{2}]{3}[-]", MOLStorage.getQualityColorCode((MOLStorage.Quality)invBaseInfo.quality), name
    , "43ff3e", synthesisTip);
    }

    /// <summary>
    /// In filter mode, hiding always applies but showing applies only to formulas that can be
    /// synthesized. Without the filter, the button simply follows isActive.
    /// </summary>
    public void trySetActive(bool isFilter, bool isActive)
    {
        if (isFilter)
        {
            //过滤模式
            if (canSynthesis() || !isActive)
            {
                btn.CachedGo.SetActive(isActive);
            }
        }
        else
        {
            btn.CachedGo.SetActive(isActive);
        }
    }

    public int getSynthesisCount()
    {
        // Required amounts for all four slots, read again here to divide the held totals.
        int[] mtrlCountArr = { invFormulaInfo.mtrlCount1, invFormulaInfo.mtrlCount2, invFormulaInfo.mtrlCount3, invFormulaInfo.mtrlCount4 };
        int[] haveCount = formulaMakeCount(invFormulaInfo).Value;

        // Only this many leading slots are examined. The loop reads indexes 0 to N-1, so it relies
        // on the used materials being at the front.
        int mtrlListLength = mtrlCountArr.Count(m => m != 0);

        int[] requireCanCreateCountArr = new int[mtrlListLength];

        for (int i = 0; i < requireCanCreateCountArr.Length; i++)
        {
            // A slot holding less than it needs keeps 0, which forces the minimum to 0. For
            // example, needs 2 and 3 with 5 and 9 held give 2 and 3, so the result is 2; holding 1
            // of the first gives 0.
            if (mtrlCountArr[i] != 0 && haveCount[i] >= mtrlCountArr[i])
            {
                requireCanCreateCountArr[i] = haveCount[i] / mtrlCountArr[i];
            }
        }
        return requireCanCreateCountArr.Min();
    }

    /// <summary>
    /// Sums Count over every bag item whose InvCode matches each positive material code, skipping
    /// equipment that holds gems. The callers here read only the Value array of held totals.
    /// </summary>
    private KeyValuePair<int, int[]> formulaMakeCount(InvFormulaConf.Info invFormulaInfo)
    {
        int[] mtrlInvCodeArr = { invFormulaInfo.mtrlInvCode1, invFormulaInfo.mtrlInvCode2, invFormulaInfo.mtrlInvCode3, invFormulaInfo.mtrlInvCode4 };
        int[] mtrlCountArr = { invFormulaInfo.mtrlCount1, invFormulaInfo.mtrlCount2, invFormulaInfo.mtrlCount3, invFormulaInfo.mtrlCount4 };
        int[] haveCount = new int[4];
        var values = MoeOfLegends.Util.gameMan.storage.getInventories(MOLStorage.SlotType.BAG).Values;
        for (int i = 0; i < mtrlInvCodeArr.Length; i++)
        {
            if (mtrlInvCodeArr[i] > 0)
            {
                foreach (var m in values)
                {
                    if (MoeOfLegends.Util.gameMan.storage.isEquipmentHasGem(m))
                    {
                        continue;
                    }
                    if (m.InvCode == mtrlInvCodeArr[i])
                    {
                        haveCount[i] += (int)m.Count;
                    }
                }
            }
        }
        int minCanSynthesisCount = haveCount[0] / mtrlCountArr[0];
        int[] requireCanCreateCountArr = new int[4] {
                    (mtrlCountArr[0]>0) ? haveCount[0] / mtrlCountArr[0] : 0, (mtrlCountArr[1]>0) ? haveCount[1] / mtrlCountArr[1] : 0
                    , (mtrlCountArr[2]>0) ? haveCount[2] / mtrlCountArr[2] : 0, (mtrlCountArr[3]>0) ? haveCount[3] / mtrlCountArr[3] : 0 };
        for (int i = 0; i < requireCanCreateCountArr.Length - 1; i++)
        {
            if (requireCanCreateCountArr[i] > 0 && requireCanCreateCountArr[i + 1] > 0)
            {
                //先比较该材料与下一个材料最大合成次数，哪个小就选择哪个最为备用
                if (requireCanCreateCountArr[i] < requireCanCreateCountArr[i + 1])
                {
                    minCanSynthesisCount = requireCanCreateCountArr[i];
                }
                else
                {
                    minCanSynthesisCount = requireCanCreateCountArr[i + 1];
                }
            }

        }
        return new KeyValuePair<int, int[]>(minCanSynthesisCount, haveCount);
    }

    #endregion
}
