/*
 * Lists the group skills unlocked by the pets in a formation and, when a listed skill is clicked,
 * scales up the avatars of the pets it needs. The caller passes setup a function that returns the
 * formation slots, and each method that reads slots calls it again. getPetGroupSkills keeps the
 * skills whose required pet types are all present among formation pets of quality 3 or higher.
 * refreshPetGroupSkillDisplay and resetSkills turn those skills into entries in the log item.
 * onComboTipClicked starts scale tweens, and closeAllModelScale finishes and undoes them; both
 * share scaleTweenList and lastClickGroupSkill.
 */
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;
using System.Collections.Generic;
using System.Text;

public sealed class GroupSkillTipSubPanel : NGUIExtraSubWidget {
    public NGUIExtraButton logBtn;
    /// <summary>
    /// Set by setup and called on every slot read, starting included, so setup has to run before
    /// starting.
    /// </summary>
    System.Func<FormationSlot[]> getSlotArrFunc;
    /// <summary>
    /// Holds the scale tweens started by onComboTipClicked until closeAllModelScale completes and
    /// destroys them.
    /// </summary>
    List<GoTween> scaleTweenList;
    FightBarLogItem fightBarLogItem;
    /// <summary>
    /// The entry whose pets are currently scaled; a second click on the same entry only shrinks
    /// everything and clears this.
    /// </summary>
    NGUIExtraControl lastClickGroupSkill;

    /// <summary>
    /// Pairs an avatar transform with its inventory code; the click tween scales the avatar's
    /// parent, not the avatar itself.
    /// </summary>
    public struct FormationSlot {
        public UnityEngine.Transform avatar;
        public int invCode;
        public FormationSlot(UnityEngine.Transform avatar, int invCode) {
            this.avatar = avatar;
            this.invCode = invCode;
        }
    }
    public void setup(System.Func<FormationSlot[]> getSlotArrFunc) {
        this.getSlotArrFunc = getSlotArrFunc;
    }

    /// <summary>
    /// Rebuilds the entries as skill name plus description, without pet names and without changing
    /// the log object's visibility.
    /// </summary>
    public void resetSkills() {
        // 获取编队精灵
        fightBarLogItem.reset();
        var petGroupSkillArr = getPetGroupSkills();
        for (int i = 0; i < petGroupSkillArr.Length; i++) {
            FightBarLogItem.logInfoSct info = new FightBarLogItem.logInfoSct();
            info.content = petGroupSkillArr[i].name + "\n" + petGroupSkillArr[i].desc;
            info.clickCallback = onComboTipClicked;
            info.userData = petGroupSkillArr[i];
            fightBarLogItem.addInfoLog(info);
        }
        lastClickGroupSkill = null;
    }

    protected override void initialize() {
        base.initialize();
        scaleTweenList = new List<GoTween>();
        if (logBtn == null) {
            logBtn = this.getChildControl<NGUIExtraButton>("btn_expand");
        }
        if (fightBarLogItem == null) {
            fightBarLogItem = this.getChildControl<FightBarLogItem>("pet_log");
        }
    }

    protected override void starting() {
        base.starting();
        // Runs when the log is folded or unfolded: unfolding selects the first entry, and folding
        // shrinks every avatar and forgets the selection.
        fightBarLogItem.onClickUnfold = toggle => {
            if (toggle) {
                // With no entries there is nothing to select; otherwise the first entry's toggle
                // is turned on and its first click callback is invoked by hand, so its pets scale
                // up as if it had been clicked.
                if (fightBarLogItem.txtBtnList.Count > 0) {
                    fightBarLogItem.txtBtnList[0].GetComponent<UIToggle>().value = true; //　为了判断
                    fightBarLogItem.txtBtnList[0].clickCallbacks[0].Invoke(fightBarLogItem.txtBtnList[0]); // 深坑,UIToggle 调 clickCallbacks[0] 有问题
                }
            } else {
                closeAllModelScale();
                lastClickGroupSkill = null;
            }
        };
        // The first build happens here, so the formation function must already be set.
        refreshPetGroupSkillDisplay();
    }


    protected override void terminate() {
        base.terminate();
    }

    void closeAllModelScale(int[] skillInvCode = null) {
        // Each tween is completed before it is destroyed so none is left mid-scale, and the list
        // is then emptied for the next click.
        scaleTweenList.ForEach(m => m.complete());
        scaleTweenList.ForEach(m => m.destroy());
        scaleTweenList.Clear();
        var formationSlots = getSlotArrFunc();
        for (int i = 0; i < formationSlots.Length; i++) {
            // Slots with invCode 0 are skipped here, while the skill lookup and the click handler
            // skip -1.
            if (formationSlots[i].invCode == 0) { continue; }
            // 当技能不为null，而且当前选中的模型不是目标模型的时候，当前模型不用缩小
            if (skillInvCode != null && formationSlots.Any(m => Util.confMan.invBaseConf.getInfoById(formationSlots[i].invCode).name == Util.confMan.invBaseConf.getInfoById(formationSlots[i].invCode).name)) { continue; }

            if (formationSlots[i].avatar == null) { continue; }
            // Applies SetLocalS to the avatar's parent, the same transform the click tween scales.
            formationSlots[i].avatar.parent.Set().SetLocalS();
        }
    }

    void refreshPetGroupSkillDisplay() {
        closeAllModelScale();
        // The log stays hidden unless at least one entry is added below.
        fightBarLogItem.CachedGo.SetActive(false);
        lastClickGroupSkill = null;
        // While the unfold toggle is not in its ping state, the entries are not rebuilt; only the
        // log position is reset.
        if (!fightBarLogItem.unfoldToggle.IsPingState) { fightBarLogItem.resetLogPosition(); return; }

        fightBarLogItem.reset();

        var petGroupSkillArr = getPetGroupSkills();
        for (int i = 0; i < petGroupSkillArr.Length; i++) {
            FightBarLogItem.logInfoSct info = new FightBarLogItem.logInfoSct();
            StringBuilder petNameBuilder = new StringBuilder();
            petNameBuilder.Append(petGroupSkillArr[i].name);
            petNameBuilder.Append(" ");
            // Pet ids map to item codes as 71000000 + id * 1000 + 1; for example, id 25 gives
            // 71025001.
            petNameBuilder.Append(Util.confMan.invBaseConf.getInfoById(((71000000 + petGroupSkillArr[i].petId * 1000) + 1)).name);
            petNameBuilder.Append("+");
            if (petGroupSkillArr[i].petId1 != 0) {
                petNameBuilder.Append(Util.confMan.invBaseConf.getInfoById(((71000000 + petGroupSkillArr[i].petId1 * 1000) + 1)).name);
                petNameBuilder.Append("+");
            }
            if (petGroupSkillArr[i].petId2 != 0) {
                petNameBuilder.Append(Util.confMan.invBaseConf.getInfoById(((71000000 + petGroupSkillArr[i].petId2 * 1000) + 1)).name);
                petNameBuilder.Append("+");
            }
            if (petGroupSkillArr[i].petId3 != 0) {
                petNameBuilder.Append(Util.confMan.invBaseConf.getInfoById(((71000000 + petGroupSkillArr[i].petId3 * 1000) + 1)).name);
                petNameBuilder.Append("+");
            }
            // At this point the built name always ends with '+', since petId is appended
            // unconditionally; LastRemove is applied to it before the newline and description are
            // added.
            info.content = petNameBuilder.ToString().LastRemove() + "\n" + petGroupSkillArr[i].desc;
            info.clickCallback = onComboTipClicked;
            info.userData = petGroupSkillArr[i];
            fightBarLogItem.CachedGo.SetActive(true);
            fightBarLogItem.addInfoLog(info);
        }
    }

    /// <summary>
    /// Builds the skill list from the current formation, with no duplicate names and skills that
    /// need more pets first.
    /// </summary>
    private PetGroupConf.Info[] getPetGroupSkills() {
        List<PetGroupConf.Info> petGroupInfoList = new List<PetGroupConf.Info>();
        var onFormationPets = new HashSet<InvBaseConf.Info>();
        var formationSlots = getSlotArrFunc();
        for (int i = 0, count = formationSlots.Length; i < count; i++) {
            var formationInfo = formationSlots[i];
            // Slots with code -1 are skipped, and so are codes with no item info.
            if (formationInfo.invCode == -1) { continue; }
            InvBaseConf.Info petInfo = Util.confMan.invBaseConf.getInfoById(formationInfo.invCode);
            if (petInfo == null) { continue; }
            // Only pets of quality 3 or higher count; the HashSet keeps each item info once even
            // if it fills two slots.
            if (MOLStorage.getPetQuality(petInfo.id) >= 3) { onFormationPets.Add(petInfo); }
        }
        foreach (var formationPet in onFormationPets) {
            // Pet types missing from the multi-pet map have no group skills and are skipped before
            // the lookup.
            if (!Util.confMan.petGroupConf.getMultiPetIdMap().ContainsKey(MOLStorage.getPetType(formationPet.id))) { continue; }
            var relatedPetGroupInfoList = Util.confMan.petGroupConf.getInfoByPetId(MOLStorage.getPetType(formationPet.id));
            // Distinct by name keeps one skill per name from this pet's list; the TrueForAll check
            // below does the same across pets.
            foreach (var petGroupInfo in relatedPetGroupInfoList.Distinct(m => m.name)) {
                var needPetInvList = new List<InvBaseConf.Info>();
                if (petGroupInfo.petId1 > 0) { needPetInvList.Add(Util.confMan.invBaseConf.getInfoById(71000000 + petGroupInfo.petId1 * 1000 + 1)); }
                if (petGroupInfo.petId2 > 0) { needPetInvList.Add(Util.confMan.invBaseConf.getInfoById(71000000 + petGroupInfo.petId2 * 1000 + 1)); }
                if (petGroupInfo.petId3 > 0) { needPetInvList.Add(Util.confMan.invBaseConf.getInfoById(71000000 + petGroupInfo.petId3 * 1000 + 1)); }
                // Only petId1 to petId3 are turned into required pets, and each matches by pet
                // type, so any qualifying formation pet of that type satisfies it.
                if (needPetInvList.All(needPet => onFormationPets.Any(formationPet2 => MOLStorage.getPetType(formationPet2.id) == MOLStorage.getPetType(needPet.id))) &&
                    petGroupInfoList.TrueForAll(m => m.name != petGroupInfo.name)
                    ) { petGroupInfoList.Add(petGroupInfo); }
            }
        }
        // The comparison counts the non-zero ids among petId to petId3; for example, a four-pet
        // skill scores 4 and a two-pet skill scores 2.
        petGroupInfoList.Sort((PetGroupConf.Info l, PetGroupConf.Info r) => {
            int lNeedPet = (l.petId != 0 ? 1 : 0) +
                            (l.petId1 != 0 ? 1 : 0) +
                            (l.petId2 != 0 ? 1 : 0) +
                            (l.petId3 != 0 ? 1 : 0);
            int rNeedPet = (r.petId != 0 ? 1 : 0) +
                            (r.petId1 != 0 ? 1 : 0) +
                            (r.petId2 != 0 ? 1 : 0) +
                            (r.petId3 != 0 ? 1 : 0);
            return lNeedPet - rNeedPet;
        });
        // Sorting is ascending, so reversing puts the skills that need the most pets first; the
        // order of equal counts is not fixed, because List.Sort is unstable.
        petGroupInfoList.Reverse();
        return petGroupInfoList.ToArray();
    }

    /// <summary>
    /// Entries carry their PetGroupConf.Info as user data, set when the entries are built.
    /// </summary>
    void onComboTipClicked(NGUIExtraControl sender) {
        PetGroupConf.Info info = sender.UserData as PetGroupConf.Info;
        // Every click shrinks all avatars first, so at most one skill's pets are scaled at a time.
        closeAllModelScale();
        if (lastClickGroupSkill == sender) { lastClickGroupSkill = null; return; }
        // Scaling starts 0.2 seconds later, but lastClickGroupSkill is set at once, so a second
        // click within the delay already counts as a repeat click.
        this.DelayInvoke(() => {
            int[] idArr = new int[] { info.petId, info.petId1, info.petId2, info.petId3 };
            // Zero ids are dropped and the rest become item codes; for example, ids 3, 7, 0, 0
            // give 71003001 and 71007001.
            idArr = idArr.Where(m => m != 0).ConvertAll(m => 71000000 + m * 1000 + 1).ToArray();
            for (int i = 0; i < idArr.Length; i++) {
                var formations = getSlotArrFunc();
                // For each required code, the first slot holding a pet of quality 3 or higher with
                // the same pet type is chosen, and slots re-read on each pass.
                var formation = formations.FirstOrDefault(m => {
                    if (m.invCode == -1) { return false; }

                    return MOLStorage.getPetQuality(m.invCode) >= 3 && MOLStorage.getPetType(m.invCode) == MOLStorage.getPetType(idArr[i]);
                });
                // Scales the avatar's parent to a world scale of 1.5 over 0.5 seconds with a
                // BackInOut ease; the tween is kept so closeAllModelScale can undo it.
                var scaleTween = Go.to(formation.avatar.parent, 0.5f, new GoTweenConfig().scale(1.5f, isLocal: false).setEaseType(GoEaseType.BackInOut));
                scaleTweenList.Add(scaleTween);
            }
        }, 0.2f);
        lastClickGroupSkill = sender;
    }
}
