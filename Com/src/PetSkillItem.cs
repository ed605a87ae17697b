/*
 * Drives one row of the pet skill list. setup reads one skill slot's level from the skill-learn
 * and skill-action configs, then sets the icon, name, level label and silver cost, and decides
 * which parts are gray, hidden or enabled. Clicking or holding the add button leads to levelUp,
 * which checks max level, pet level, silver and skill points before it sends a learn request and
 * marks SKILL_LEARN as in progress. currLevel, maxLevel, requirePetLevel and learnCostSilver are
 * written only by setup and read by those checks, so they keep their values until setup runs
 * again. Pressing the icon shows a tooltip built from data that setup stored on the button.
 */
using UnityEngine;
using System;
using System.Collections;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using Fenbemex.ExMethod.IOSSafeLinq;

public sealed class PetSkillItem
    : NGUIExtraSubWidget
{
    public NGUIExtraButton addBtn;
    public NGUIExtraButton iconBtn;
    public UILabel nameLab;
    public UILabel unlockInfoLab;
    public UISprite tipSpr;
    public UILabel silverLab;
    public PetPanel2 petPanel;
    public GameObject effectGo;

    /// <summary>
    /// The pet inventory entry from the last setup; levelUp reads its code, its id and its
    /// remaining skill points.
    /// </summary>
    private InventoryInfo currInv;
    private int learnCostSilver;
    private int currLevel;
    private int requirePetLevel;
    private int maxLevel;
    /// <summary>
    /// True while a hold-to-repeat loop is running; onAddBtnClicked ignores clicks while it is set,
    /// so a hold does not also count as one extra click.
    /// </summary>
    private bool isLoopLevelUp;

    public void setup(InventoryInfo inv, int skillId, int skillInx, PetPanel2 petPanel)
    {
        this.currInv = inv;
        this.petPanel = petPanel;

        SkillLearnConf.Info slCurrInfo = null;
        SkillActionConf.Info currAction = null;
        SkillLearnConf.Info slNextInfo = null;
        currLevel = inv.SkillLvList[skillInx];
        // The row for the current level supplies maxLevel and is the second half of the tooltip
        // data stored on iconBtn.
        slCurrInfo = Util.confMan.skillLearnConf.getInfoByJoin(new SkillLearnConf.JoinKey(skillId, inv.SkillLvList[skillInx]));
        maxLevel = slCurrInfo.maxLevel;
        // 已满级显示当前等级
        if (currLevel + 1 <= maxLevel)
        {
            // Below max level, the action lookup uses at least level 1, so an unlearned level-0
            // skill still shows the level-1 icon and name, and the next row is one level up. For
            // example, level 0 of 5 reads action level 1 and learn level 1.
            currAction = Util.confMan.skillActionConf.getInfoByJoin(new SkillActionConf.JoinKey(slCurrInfo.id, Mathf.Max(1, slCurrInfo.level)));
            slNextInfo = Util.confMan.skillLearnConf.getInfoByJoin(new SkillLearnConf.JoinKey(slCurrInfo.id, slCurrInfo.level + 1));
        }
        else
        {
            // At max level both lookups use the current level, so slNextInfo is the current row;
            // later lines treat equal levels as max level.
            currAction = Util.confMan.skillActionConf.getInfoByJoin(new SkillActionConf.JoinKey(slCurrInfo.id, slCurrInfo.level));
            slNextInfo = Util.confMan.skillLearnConf.getInfoByJoin(new SkillLearnConf.JoinKey(slCurrInfo.id, slCurrInfo.level));
        }
        requirePetLevel = slNextInfo.requireLevel;
        // Example: at level 2 of 5 the cost is level 3's priceSilverCoins; at level 5 of 5 the
        // next and current levels match, so the cost is 0.
        learnCostSilver = slNextInfo.level == slCurrInfo.level ? 0 : (int)slNextInfo.priceSilverCoins;

        // The atlas is loaded only when the sprite's current name differs from the icon file name
        // without its .unity3d suffix; the load callback then applies iconSpriteName to the
        // sprite.
        if (iconBtn.backgroundSpr.spriteName !=  currAction.iconFileName.Replace(".unity3d", string.Empty))
        {
            Util.resMan.loadResource("prefabs/icons/" + currAction.iconFileName, currAction.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(iconBtn.backgroundSpr, currAction.iconSpriteName), "Icon", false);
        }
        // onIconBtnPressed reads this pair back to build the tooltip title and text.
        iconBtn.UserData = new Tuple<SkillActionConf.Info, SkillLearnConf.Info>(currAction, slCurrInfo);

        // The next lines restore the normal look. The checks below only gray out, hide or disable
        // parts, so without this reset a later setup could not show an available skill again.
        unlockInfoLab.text = string.Format("  [fcdb42]Lv.{0}/{1}[-]", inv.SkillLvList[skillInx], maxLevel);
        tipSpr.cachedGameObject.SetActive(true);
        transform.FindAllChild("sliver").SetActive(true);
        addBtn.Enable = true;
        addBtn.gameObject.SetActive(true);
        iconBtn.uiButton.defaultColor = Color.white;
        iconBtn.uiButton.hover = Color.white;
        iconBtn.uiButton.pressed = Color.white;
        // When the pet level is too low, the label turns red and the icon grays out, but the add
        // button stays enabled, so a click reaches levelUp and shows the required-level notice.
        if (MOLStorage.getPetLevel(inv.InvCode) < requirePetLevel)
        {
            unlockInfoLab.text = string.Format("  [f65d42]Lv.{0}/{1}[-]", inv.SkillLvList[skillInx], maxLevel);
            tipSpr.cachedGameObject.SetActive(false);
            iconBtn.uiButton.defaultColor = Color.gray;
            iconBtn.uiButton.hover = Color.gray;
            iconBtn.uiButton.pressed = Color.gray;
        }
        // tipSpr stays visible only if none of the checks here and below hides it: pet level,
        // silver, skill points, slot unlock and max level.
        if (Util.gameMan.tokens.values[1] < learnCostSilver) tipSpr.cachedGameObject.SetActive(false);
        if (MOLStorage.getPetRemainingSkillPoint(currInv) <= 0) tipSpr.cachedGameObject.SetActive(false);
        if (currLevel >= maxLevel) addBtn.Enable = false;

        // 蓝色强化才开指定栏位技能
        if (OtherExMethod.toInvBaseInfo(inv).quality < 3 && skillInx == 2)
        {
            // Slot 2 needs base quality 3 or more and slot 3 needs 4 or more; a locked slot grays
            // the icon, hides the cost, the tip and the add button, and replaces the level text.
            iconBtn.uiButton.defaultColor = Color.gray;
            iconBtn.uiButton.hover = Color.gray;
            iconBtn.uiButton.pressed = Color.gray;
            addBtn.Enable = false;
            tipSpr.cachedGameObject.SetActive(false);
            transform.FindAllChild("sliver").SetActive(false);
            transform.FindAllChild("add_btn").SetActive(false);
            unlockInfoLab.text = string.Format("[999999]{0}[-]", Util._("Upgrade to blue quality unlock"));
        }
        // 紫色强化才开指定栏位技能
        if (OtherExMethod.toInvBaseInfo(inv).quality < 4 && skillInx == 3)
        {
            iconBtn.uiButton.defaultColor = Color.gray;
            iconBtn.uiButton.hover = Color.gray;
            iconBtn.uiButton.pressed = Color.gray;
            addBtn.Enable = false;
            tipSpr.cachedGameObject.SetActive(false);
            transform.FindAllChild("sliver").SetActive(false);
            addBtn.gameObject.SetActive(false);
            unlockInfoLab.text = string.Format("[999999]{0}[-]", Util._("Upgrade to purple quality unlock"));
        }

        if (slNextInfo.level == slCurrInfo.level) // 满级
        {
            tipSpr.cachedGameObject.SetActive(false);
        }

        nameLab.text = currAction.name;
        // At max level the cost reads "--". Otherwise the price is wrapped in a color tag: green
        // when the silver balance covers it, red when it does not. For example, a balance of 800
        // against a price of 1000 gives red.
        silverLab.text = slNextInfo.level == slCurrInfo.level ? "--" :  slNextInfo.priceSilverCoins.ToString();
        if (slNextInfo.level != slCurrInfo.level)
        {
            var petHaveSilver = Util.gameMan.tokens.values[1];
            var buyable = petHaveSilver >= slNextInfo.priceSilverCoins;
            silverLab.text = string.Format("[{1}]{0}[-]", silverLab.text, buyable ? "43ff3e" : "f65d42");
        }
        // The slot index rides on the button: the click and hold handlers pass it to levelUp, and
        // PetSkillPanel matches it against a learn response's slot to find this row.
        addBtn.UserData = skillInx;
    }

    #region Life Cycle
    /// <summary>
    /// References assigned on the component are kept; missing ones are found by child name.
    /// Callbacks are added here rather than in setup, so repeated setup calls do not stack
    /// handlers.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();

        if (addBtn == null)
        {
            addBtn = transform.FindAllChild<NGUIExtraButton>("add_btn");
        }
        addBtn.clickCallbacks.Add(onAddBtnClicked);
        addBtn.pressCallbacks.Add(onAddBtnPressed);

        if (unlockInfoLab == null)
        {
            unlockInfoLab = transform.FindAllChild<UILabel>("lab_unlock");
        }

        if (nameLab == null)
        {
            nameLab = transform.FindAllChild<UILabel>("lab_name");
        }

        if (iconBtn == null)
        {
            iconBtn = transform.FindAllChild<NGUIExtraButton>("icon_btn");

        }
        iconBtn.pressCallbacks.Add(onIconBtnPressed);

        if (silverLab == null)
        {
            silverLab = transform.FindAllChild<UILabel>("lab_silver");
        }

        if (tipSpr == null)
        {
            tipSpr = transform.FindAllChild<UISprite>("spr_tip");
        }
    }

    protected override void starting()
    {
        base.starting();
    }

    protected override void terminate()
    {
        base.terminate();
    }

    private void onIconBtnPressed(NGUIExtraControl sender, bool toggle)
    {
        if (!toggle)
        {
            Util.nguiExtraMan.uiTooltip.tooltips[0].hide();
        }
        else
        {
            var btn = sender as NGUIExtraButton;
            var data = sender.UserData as Tuple<SkillActionConf.Info, SkillLearnConf.Info>;
            // Only the text before the first '|' in the current level's desc is shown.
            var descs = data.Item2.desc.Split('|');

            Util.nguiExtraMan.uiTooltip.tooltips[0].setTitle(btn.backgroundSpr.atlas, btn.backgroundSpr.spriteName, data.Item1.name, string.Empty)
                .setText(descs[0]);

            // w and h are half the screen in UI units, and the final division by
            // pixelSizeAdjustment converts back. The point is therefore half the screen plus the
            // row offset minus 370 in x, and minus 93 in y for rows below zero or plus 93
            // otherwise. Example with adjustment 1 on a 1280x720 screen and a row at (100, -50):
            // (640+100-370, 360-50-93) = (370, 217).
            var w = (int)(Screen.width * Util.nguiExtraMan.uiRoot.pixelSizeAdjustment / 2.0f);
            var h = (int)(Screen.height * Util.nguiExtraMan.uiRoot.pixelSizeAdjustment / 2.0f);
            if (transform.localPosition.y < 0  )
            {
                Util.nguiExtraMan.uiTooltip.tooltips[0].showAt(new Vector2((w + transform.localPosition.x - 370) / Util.nguiExtraMan.uiRoot.pixelSizeAdjustment, (h + transform.localPosition.y - 93) / Util.nguiExtraMan.uiRoot.pixelSizeAdjustment) , Vector2.zero , Vector2.zero);
            }
            else
            {
                Util.nguiExtraMan.uiTooltip.tooltips[0].showAt(new Vector2((w + transform.localPosition.x - 370) / Util.nguiExtraMan.uiRoot.pixelSizeAdjustment, (h + transform.localPosition.y + 93) / Util.nguiExtraMan.uiRoot.pixelSizeAdjustment), Vector2.zero, Vector2.zero);
            }
        }
    }

    /// <summary>
    /// A press starts the repeat helper at a fixed screen point, with firstTime and repeatTime both
    /// 0.7. checkCanDoCB returns false while a learn request is pending. checkNeedStopCB returns
    /// true on any of levelUp's stop conditions, read from fields that only change when the panel's
    /// refresh reruns setup after a learn response.
    /// </summary>
    private void onAddBtnPressed(NGUIExtraControl sender, bool toggle)
    {
        if (toggle)
        {
            var ruw = Util.gameMan.loadingPanel.uiRepeatDoing.start(new Vector3(Screen.width * 0.5f, Screen.height * 0.618f));
            ruw.firstTime = 0.7f;
            ruw.repeatTime = 0.7f;
            ruw.beginE += () =>
            {
                isLoopLevelUp = true;
            };
            ruw.checkCanDoCB = () =>
            {
                return !Util.gameMan.isDoing(GameMan.DoingThing.SKILL_LEARN);
            };
            ruw.checkNeedStopCB = () =>
            {
                if (currLevel >= maxLevel) return true;
                if (MOLStorage.getPetLevel(currInv.InvCode) < requirePetLevel) return true;
                if (Util.gameMan.tokens.values[1] < learnCostSilver) return true;
                if (MOLStorage.getPetRemainingSkillPoint(currInv) <= 0) return true;

                return false;
            };
            ruw.doingE += () =>
            {
                levelUp((int)addBtn.UserData);
            };
        }
        else
        {
            if (!toggle)
            {
                // On release the loop stops, and the flag is cleared only at the end of the frame,
                // so a click raised in the same frame as the release is still ignored.
                Util.gameMan.loadingPanel.uiRepeatDoing.stop();
                StartCoroutine(restore());
            }
        }
    }

    private IEnumerator restore()
    {
        yield return new WaitForEndOfFrame();
        isLoopLevelUp = false;
    }

    private void onAddBtnClicked(NGUIExtraControl sender)
    {
        if (isLoopLevelUp)
        {
            return;
        }

        levelUp((int) sender.UserData);
    }

    /// <summary>
    /// The guards run in this order, and each one returns after its notice: pending request, max
    /// level, pet level, silver, skill points. Only when all pass is the request sent with the slot
    /// and the pet's Id, and SKILL_LEARN is marked as doing, which makes the first guard and the
    /// loop's checkCanDoCB hold back further requests.
    /// </summary>
    private void levelUp(int slot)
    {
        if (Util.gameMan.isDoing(GameMan.DoingThing.SKILL_LEARN))
        {
            Debug.LogError("Is Doing SKILL_LEARN");
            return;
        }
        if (currLevel >= maxLevel)
        {
            Util.nguiExtraMan.uiNotice.showNotice(string.Format(Util._("Already got max level"), requirePetLevel), Color.clear, Color.clear);
            return;
        }
        if (MOLStorage.getPetLevel(currInv.InvCode) < requirePetLevel)
        {
            Util.nguiExtraMan.uiNotice.showNotice(string.Format(Util._("Need pet reach Lv.{0}"), requirePetLevel), Color.clear, Color.clear);
            return;
        }
        if (Util.gameMan.tokens.values[1] < learnCostSilver)
        {
            // When silver is short, the no-more-silver flow opens only if no notice prompt is
            // already under the notice root; its window is set up as an AlchemyPanel tied to this
            // pet panel.
            if (Util.nguiExtraMan.uiNotice.rootTr.GetComponentInChildren<NGUIExtraNoticePrompt>() == null)
            {
                Util.gameMan.tokens.onNoMoreSilverCoins(w =>
                {
                    (w as AlchemyPanel).setup(petPanel.gameObject);
                });
            }

            return;
        }
        if (MOLStorage.getPetRemainingSkillPoint(currInv) <= 0)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("Lake of skill point!"), Color.clear, Color.clear);
            return;
        }


        PetSkillLearnRequest request = new PetSkillLearnRequest();
        request.Slot = slot;
        request.PetId = currInv.Id;
        Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<PetSkillLearnRequest>());
        Util.gameMan.setDoing(GameMan.DoingThing.SKILL_LEARN, 5f);
    }
    
    #endregion

}
