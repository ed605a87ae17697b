/*
 * Shows the selected pet's skills as PetSkillItem rows, together with its remaining silver and
 * skill points. refresh rebuilds all of these when the panel starts or is enabled, when the pet
 * selection changes, and when a learn or reset response succeeds. Learn requests come from the
 * rows; this panel handles the responses, replays the effect on the row whose slot was learned,
 * and lets the pet panel update its tab tips. Reset works out a refund for a confirmation prompt
 * and sends its request only after the player confirms. Message callbacks are added in initialize
 * and removed in terminate.
 */
using UnityEngine;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;

public sealed class PetSkillPanel
    : NGUIExtraSubWidget
    , IDynamicLoadMessage
{
    /// <summary>
    /// Example: with 1215 silver spent, the refund is 1215 * 5000 / 10000 = 607 after integer
    /// division.
    /// </summary>
    public const long RETURN_SILVER_COINS_PERCENT = 5000;       // 返回银币比例，10000为百分之百
    /// <summary>
    /// Built from petSkillTemplate in initialize; refreshSkill fills it with one row per skill.
    /// </summary>
    public InstantiateList<PetSkillItem> petSkillList;
    public PetSkillItem petSkillTemplate;
    public UILabel remainingSkillPoint;
    public UILabel remainingSilver;
    public NGUIExtraButton skillResetBtn;
    private PetPanel2 petPanel;

    /// <summary>
    /// Invoked at the end of starting, after the first refresh.
    /// </summary>
    public System.Action startMessageCallback { get; set; }

    /// <summary>
    /// Must run before starting, because starting, OnEnable and every refresh read petPanel.
    /// </summary>
    public void init(PetPanel2 petPanel)
    {
        this.petPanel = petPanel;
    }

    protected override void starting()
    {
        base.starting();
        refresh(petPanel.iconChoosePanel.currSelectedInv);
        if (startMessageCallback != null)
        {
            startMessageCallback();
        }
    }

    void OnEnable()
    {
        // Subscribing to selection changes is deferred, and the refresh is deferred once more
        // after that.
        this.DelayInvoke(() =>
        {
            petPanel.iconChoosePanel.onSelectChange += onSelectChangeIconChoosePanel;
            this.DelayInvoke(() =>
            {
                refresh(petPanel.iconChoosePanel.currSelectedInv);
            });
        });
    }

    void OnDisable()
    {
        // Leaving the panel hides every row's level-up effect, so the effect is not still showing
        // when the panel reopens.
        petPanel.iconChoosePanel.onSelectChange -= onSelectChangeIconChoosePanel;

        petSkillList.ForEach(item =>
        {
            item.effectGo.SetActive(false);
        });
    }

    private void refresh(InventoryInfo inv)
    {
        refreshSkill(inv);
        refreshRemainingInfo();
    }

    /// <summary>
    /// Slots keep a fixed order (normal, special, passive, leader) that matches the SkillLvList
    /// index and the slot sent in learn requests. A zero id gets no row but still uses up its
    /// index, so a pet without a passive skill gets rows for slots 0, 1 and 3.
    /// </summary>
    private void refreshSkill(InventoryInfo inv)
    {
        MobHeroConf.Info currInfo = null;
        currInfo = Util.confMan.mobHeroConf.getInfoById(inv.InvCode);
        int[] skiIds = { currInfo.normalSkillId, currInfo.specialSkillId, currInfo.passiveSkillId, currInfo.leaderSkillId };

        petSkillList.BeginCreateBlock();
        for (int i = 0; i < skiIds.Length; i++)
        {
            if (skiIds[i] == 0)
            {
                continue;
            }
            var item = petSkillList.Create();
            item.setup(inv, skiIds[i], i, petPanel);
        }
        petSkillList.EndCreateBlock();

        petSkillList.PositionGridVSort(new Vector2(56, 154), 1, -100.0f, 1);
    }

    private void refreshRemainingInfo()
    {
        remainingSilver.text = string.Format("{0}[43ff3e]{1}[-]", Util._("Remain Silver Coins:"), Util.gameMan.tokens.values[1].ToString(F.WNoCol));
        // Skill points are read for the pet currently selected in the icon panel.
        remainingSkillPoint.text = string.Format("{0}: [43ff3e]{1}[-]", Util._("Remain Skill Point"), MOLStorage.getPetRemainingSkillPoint(petPanel.iconChoosePanel.currSelectedInv));
    }

    /// <summary>
    /// Does nothing while a reset is pending. The refund shown is computed from config: for each
    /// slot, the prices of every level from the current one down to just above its floor are
    /// summed, then scaled. For example, a normal skill at level 3 adds levels 3 and 2, and a
    /// passive skill at level 2 adds levels 2 and 1.
    /// </summary>
    private void onResetSkillBtnClicked(NGUIExtraControl sender)
    {
        if (Util.gameMan.isDoing(GameMan.DoingThing.SKILL_OPERATION))
        {
            return;
        }

        PetSkillResetRequest request = new PetSkillResetRequest();
        InventoryInfo inv = petPanel.iconChoosePanel.currSelectedInv;
        request.PetId = inv.Id;

        long returnSilver = 0;
        MobHeroConf.Info currInfo = Util.confMan.mobHeroConf.getInfoById(inv.InvCode);
        int[] skiIds = { currInfo.normalSkillId, currInfo.specialSkillId, currInfo.passiveSkillId, currInfo.leaderSkillId };

        var skillLvList = inv.SkillLvList;
        for (int i = 0; i < skiIds.Length; i++)
        {
            // 普通技和特殊技 重置至 最低级别为 1
            var minLevel = i <= 1 ? 1 : 0;
            // Slots 0 and 1 keep level 1 after a reset, so their level-1 price is not counted;
            // slots 2 and 3 drop to 0.
            var skillId = skiIds[i];
            var skillLv = skillLvList[i];

            for (var lv = skillLv; lv > minLevel; lv--)
            {
                SkillLearnConf.Info skillLearnInfo = Util.confMan.skillLearnConf.getInfoByJoin(new SkillLearnConf.JoinKey(skillId, lv));
                returnSilver += skillLearnInfo.priceSilverCoins;
            }
        }
        returnSilver = (returnSilver * RETURN_SILVER_COINS_PERCENT) / 10000;

        Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("Reset skill will make skill level to zero and return skill points and {0} silver coins"), returnSilver), false, true, Color.clear, Color.clear, (userData) =>
        {
            // Runs only from the prompt's confirm callback; marking SKILL_OPERATION as doing makes
            // later clicks return at the top of this method.
            Util.gameMan.msgMan.send(request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<PetSkillResetRequest>());
            Util.gameMan.setDoing(GameMan.DoingThing.SKILL_OPERATION, 5f);
        });
    }

    private void onSelectChangeIconChoosePanel(NGUIExtraControl sender)
    {
        refresh(petPanel.iconChoosePanel.currSelectedInv);
    }

    protected override void initialize()
    {
        base.initialize();
        registerNetworkMessage();
        petSkillList = new InstantiateList<PetSkillItem>(petSkillTemplate);
        // The template is hidden so that only rows created from it appear.
        petSkillTemplate.gameObject.SetActive(false);
    }

    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PET_SKILL_LEARN_RES, this.onPetSkillLearnResponse, ThriftSerializerPool.getInstance().getSerializer<PetSkillLearnResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PET_SKILL_RESET_RES, this.onPetSkillResetResponse, ThriftSerializerPool.getInstance().getSerializer<PetSkillResetResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Returns without removing anything when the game manager or its message manager is null.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PET_SKILL_LEARN_RES, this.onPetSkillLearnResponse, ThriftSerializerPool.getInstance().getSerializer<PetSkillLearnResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.PET_SKILL_RESET_RES, this.onPetSkillResetResponse, ThriftSerializerPool.getInstance().getSerializer<PetSkillResetResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.INVENTORY_NTF, this.onInventoryNotify, ThriftSerializerPool.getInstance().getSerializer<InventoryNotify>().deserialize, true);
    }

    private bool onPetSkillLearnResponse(byte majorId, int minorId, object msg)
    {
        PetSkillLearnResponse response = msg as PetSkillLearnResponse;
        if (response.ErrorCode == 0)
        {
            // Turning the effect off and on again restarts its animation when the same slot levels
            // up twice. The row is the one whose button carries the learned slot.
            var row = petSkillList.FirstOrDefault(m => (int)m.addBtn.UserData == response.Slot);
            row.effectGo.SetActive(false);
            row.effectGo.SetActive(true);
            // This refresh reruns setup on every row, which updates the fields the hold-to-repeat
            // loop checks.
            refresh(petPanel.iconChoosePanel.currSelectedInv);
            petPanel.detectionTabTips();
        }
        return true;
    }

    private bool onPetSkillResetResponse(byte majorId, int minorId, object msg)
    {
        PetSkillResetResponse response = msg as PetSkillResetResponse;
        if (response.ErrorCode == 0)
        {
            refresh(petPanel.iconChoosePanel.currSelectedInv);
            petPanel.detectionTabTips();
        }
        return true;
    }

    private bool onInventoryNotify(byte majorId, int minorId, object msg)
    {
        InventoryNotify response = msg as InventoryNotify;
        // Only the first entry with Op MODIFY is passed on, or null when there is none; any other
        // entries are not passed on.
        petPanel.iconChoosePanel.refreshIcons(response.Inventories.FirstOrDefault(m => m.Op == InventoryOperation.MODIFY), false);
        return true;
    }
}
