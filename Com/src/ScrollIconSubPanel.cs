/*
 * Builds a scrolling strip of icon buttons, one per stored pet entry whose inventory type is 6,
 * from a hidden template. It keeps track of which pet is selected. initialize resolves the child
 * references and creates the button list. setup must store the formation type before init, which
 * creates, fills, sorts and decorates the buttons and then selects the first one. Clicks, the end
 * of a spring-centering move, select and the reset methods all pass through detectionSelectChange.
 * That method clears the other toggles, records the pet in currSelectedInv and raises
 * onSelectChange. refreshIconList reconciles the buttons with storage, and sortIconList replaces
 * iconBtnList with a newly ordered list.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using Fenbemex.ExMethod.Collection;

// 选择宠物_格子使用的滑动选择模块
public sealed class ScrollIconSubPanel : NGUIExtraSubWidget
{
    /// <summary>
    /// While true, detectionSelectChange and the click handler return at once, so the selection and
    /// onSelectChange stay frozen.
    /// </summary>
    public bool                 lockHeroToggle  = false;

    public NGUIExtraIconButton  iconTemplate    = null;
    /// <summary>
    /// Holds the clones of iconTemplate in display order; sortIconList swaps in a new list instance
    /// on each sort.
    /// </summary>
    public InstantiateList<NGUIExtraIconButton> iconBtnList = null;

    public UIGrid               iconGrid        = null;
    public UIScrollView         scrollView      = null;
    public NGUIExtraControl     extraCtrl       = null;

    /// <summary>
    /// Raised with the button that became, or was forced to report as, selected.
    /// </summary>
    public event NGUIExtraControl.ClickCallback onSelectChange;

    /// <summary>
    /// Pet shown as selected; it is null after reset and set only through the property or
    /// detectionSelectChange.
    /// </summary>
    private Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo    currSelectedInv = null;
    public Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo CurrSelectedInv
    {
        get { return currSelectedInv; }
        set { currSelectedInv = value; }
    }

    public Transform            scaleCenter     = null;

    /// <summary>
    /// 0 reads the player's formationSlots; any other value reads arenaFormationSlots in
    /// sortIconList.
    /// </summary>
    private int formationType = 0;

    /// <summary>
    /// Applied to ScaleByDist only when above zero, so the default -1 keeps the template's own
    /// scale.
    /// </summary>
    public float iconScaleValue = -1f;

    public void setup(int formationType = 0)
    {
        // Must run before init, because createPets and refreshPetList read it while marking
        // formation members.
        this.formationType = formationType;
    }

    // 初始化
    public void init(UIScrollView scrollView = null, Transform scaleCenter = null, bool refreshGrid = true, bool useClickEvent = true)
    {
        // Selection is cleared first, so refreshIconList takes its no-selection branch and picks a
        // first button.
        reset();

        // A scroll view already set on the template's UIDragScrollView wins over the argument.
        this.scrollView = (iconTemplate.GetComponent<UIDragScrollView>().scrollView) != null ? iconTemplate.GetComponent<UIDragScrollView>().scrollView : scrollView;

        // 设置缩放参照点
        var scaleByDist = (iconTemplate.GetComponent<ScaleByDist>());
        if (scaleByDist != null)
        {
            // An existing reference transform is kept; scaleCenter only fills an empty one.
            scaleByDist.referenceTransform = scaleByDist.referenceTransform == null ? scaleCenter : scaleByDist.referenceTransform;
        }

        if (iconScaleValue > 0 && scaleByDist != null)
        {
            scaleByDist.scale = iconScaleValue;
        }

        // Buttons are created between the list's begin and end block calls.
        iconBtnList.BeginCreateBlock();
        createPets(useClickEvent);
        iconBtnList.EndCreateBlock();

        // refreshIconResource assigns user data by index, which relies on the buttons createPets
        // has just made.
        refreshIconResource();
        refreshIconList();
        // The selection made inside refreshIconList used the unsorted first button. This call
        // picks the first button after sorting, where formation members and the leader have been
        // moved.
        resetToDefaultSelected();
    }

    // 列表变动后刷新
    public void refreshIconList(Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo currSelectedNewInv = null, bool isDelNewInv = false, bool refreshGrid = false, bool isDelPet = false)
    {
        // 判断当前选中的还在不在
        if (iconBtnList != null && iconBtnList.Count > 0 && currSelectedInv != null)
        {
            // IndexOf returns -1 when the selected pet has no button. Math.Max below then clamps
            // to 0.
            int currSelectedIndex = iconBtnList.IndexOf(m => (m.UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo).Id.Compare(currSelectedInv.Id));
            // Runs before stale buttons are removed. If the selected pet at index 3 was deleted,
            // the button at index 2 becomes selected; at index 0, it stays 0.
            if (isDelPet)
                detectionSelectChange(iconBtnList[Math.Max(0, currSelectedIndex - 1)]);
        }
        // 如果选中的都没了,那就默认选中第一个英雄
        else if (iconBtnList != null && iconBtnList.Count > 0)
        {
            detectionSelectChange(iconBtnList[0]);
        }

        // Removal must come before refreshPetList so the sort and renaming only see surviving
        // buttons.
        resetPetNumAndDelete(currSelectedNewInv, isDelNewInv);
        refreshPetList(currSelectedNewInv, refreshGrid);
    }

    /// <summary>
    /// 将当前滚动视图滚动到指定位置
    /// </summary>
    public void resetScrollPosition()
    {
        if (iconBtnList.Count == 0)
            return;

        // Forces the grid to lay out again before the first child is centered.
        iconGrid.repositionNow = true;
        var centerOnChild = iconGrid.GetComponent<UICenterOnChild>();
        if (centerOnChild != null)
            centerOnChild.CenterOn(iconBtnList[0].CachedTr);
    }

    // 重设选择检测Toggle
    public void resetSelectDetection()
    {
        if (currSelectedInv == null)
            return;

        // A null result means the selected pet is no longer in storage, so the selection falls
        // back to the first button.
        var inv = MoeOfLegends.Util.gameMan.storage.findPetFromPID(currSelectedInv.Id);
        if (inv == null)
        {
            resetToDefaultSelected(false);
        }
    }

    /// <summary>
    /// 重置选择检测到默认英雄,要保证已经初始化完成
    /// </summary>
    public bool resetToDefaultSelected(bool detectionLockHero = true, bool mandtoryCallbackNotify = true)
    {
        if (iconBtnList.Count == 0 || iconBtnList == null)
        {
            return false;
        }
        NGUIExtraIconButton btn = null;

        var pets = MoeOfLegends.Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.PET,
            inv => inv.toInvBaseInfo().type == 6);

        var idSelect = new Fenbemex.ExMethod.Collection.SelectionPair<Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo, Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID>()
        {
            Source      = pets,
            Selection = m => m.Id
        };
        // After sortIconList, index 0 holds the leader or the front formation member, so this is
        // the default choice.
        btn = iconBtnList[0];

        // Returns true only when the selected pet actually changed; the listener is notified
        // regardless when mandtoryCallbackNotify is true.
        return detectionSelectChange(btn, detectionLockHero, mandtoryCallbackNotify);
    }

    /// <summary>
    /// 指定选中某个宠物
    /// </summary>
    public void select(Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo inv, bool triggerNotify, bool triggerSelect = false)
    {
        // Matches by pet Id through Compare, not by the InventoryInfo instance.
        var iconBtn = iconBtnList.FirstOrDefault(m => (m.UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo).Id.Compare(inv.Id));

        // Centers the strip on the button as a real click would, before the selection is recorded.
        if (triggerSelect && iconBtn.GetComponent<NGUIExtraCenterOnClick>() != null)
            iconBtn.GetComponent<NGUIExtraCenterOnClick>().Click();

        // triggerNotify becomes the mandatory-notify flag, so false raises onSelectChange only on
        // a real change.
        detectionSelectChange(iconBtn, true, triggerNotify);
    }

    /// <summary>
    /// 刷新各个英雄的实时信息
    /// </summary>
    public void refreshPetInfo()
    {
        // Redraws the frame colour and level text of buttons whose pet is still in storage;
        // buttons without data, or with a pet that has vanished, are left as they are.
        for (int i = 0; i < iconBtnList.Count; ++i)
        {
            var item = iconBtnList[i];
            if (item.UserData == null)
                continue;

            var userData = item.UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo;
            var heroInv = MoeOfLegends.Util.gameMan.storage.findPetFromPID(userData.Id);
            if (heroInv == null)
                continue;
            var invInfo = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(heroInv.InvCode);
            iconBtnList[i].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invInfo.quality);

            if (iconBtnList[i].txtLayers.Length > 0)
                iconBtnList[i].txtLayers[0].text = string.Format("Lv.{0}", MOLStorage.getPetLevel(invInfo.id));
        }
    }

    protected override void initialize()
    {
        base.initialize();

        // 基础引用
        if (iconTemplate == null)
        {
            // Falls back to the child named "icon_template" when nothing was assigned in the
            // inspector.
            iconTemplate = getChildControl<NGUIExtraIconButton>("icon_template");
        }

        // The list is built from iconTemplate after the fallback lookup above, so it uses the
        // resolved template.
        iconBtnList = new InstantiateList<NGUIExtraIconButton>(iconTemplate);
        // The template stays hidden so only its clones appear in the grid.
        iconTemplate.gameObject.SetActive(false);

        if (iconGrid == null)
        {
            // The grid and extraCtrl are both looked up on the same child, "grid".
            iconGrid = getChildControl<UIGrid>                      ("grid");
        }

        if (extraCtrl == null)
        {
            extraCtrl = getChildControl<NGUIExtraControl>           ("grid");
        }
        // Hooks the spring-finished event so that centering a button by dragging also selects it.
        extraCtrl.springFinishedCallbacks.Add(onExtraCtrlSpringFinishedCallbacks);
    }

    protected override void starting()
    {
        base.starting();

        // 默认将位置移到第一个
        if (iconBtnList.Count > 0)
        {
            // Starts the strip centered on the first button when buttons already exist.
            var centerOnChild = iconGrid.GetComponent<UICenterOnChild>();
            if (centerOnChild != null)
                centerOnChild.CenterOn(iconBtnList[0].CachedTr);
        }
    }

    protected override void terminate()
    {
        base.terminate();

        // Drops every subscriber so that listeners are not called after the panel ends.
        onSelectChange = null;
    }

    #region Private Function

    // 创建宠物们
    private void createPets(bool useClickEvent)
    {
        // Each matching pet gets one clone, in storage order; sorting happens later in
        // refreshPetList.
        var pets = MoeOfLegends.Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.PET,
            inv => inv.toInvBaseInfo().type == 6);

        if (iconTemplate != null)
        {
            for (int i = 0, max = pets.Count; i < max; ++i)
            {
                var item                = iconBtnList.Create();
                // Names are derived from the index because the grid sorts alphabetically, so the
                // names decide the visual order.
                item.name               = "pet_" + OtherExMethod.ToString(i, F.Zero3);
                item.UserData           = pets[i];

                // Without click callbacks, selection can still change through centering or select.
                if (useClickEvent)
                    item.clickCallbacks.Add(onIconBtnClicked);

                bool isFormation = MoeOfLegends.Util.gameMan.player.isPetInFormation(pets[i].Id, formationType);
                // Shows the formation marker on the new button for the current formationType.
                TransformExMothod.FindAllChild<UISprite>(item.transform, "spr_is_formation").cachedGameObject.SetActive(isFormation);
            }
        }
        else
        {
            Debug.LogError("You must set pet template first.");
        }
    }

    // 重设英雄数目并销毁掉多余的英雄（如果没有任何要添加的新英雄请输入NULL）
    private void resetPetNumAndDelete( Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo newInv = null, bool isDel = false)
    {
        // Stale buttons are found by diffing the pet Ids from storage against the Ids carried by
        // the buttons.
        var pets = MoeOfLegends.Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.PET,
            inv => inv.toInvBaseInfo().type == 6);

        // 得到需求的ID列表
        var petIds = pets.ConvertAll(m => m.Id);

        // 得到Btn上携带的UserData
        var petIds1 = iconBtnList.ConvertAll(m => m.UserDataTryAs<Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo, Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID>(c => c.Id, () => null));

        // Diff
        var needPetIds = petIds1.Except(petIds).Where(m => m != null);
        // Buttons without data give null Ids and are filtered out above. Except also collapses
        // duplicate Ids.
        foreach (var item in needPetIds)
        {
            // 依次判断
            var needPetBtn = iconBtnList.FirstOrDefault(m => m.UserDataTryAs<Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo, bool>(c => c.Id.Compare(item), () => false));

            // With storage {A,B}, buttons {A,B,C} and newInv D, C is destroyed because it is not
            // D. With newInv null and isDel false, C is kept.
            bool isNotMore      = needPetBtn != null && newInv != null && !item.Compare(newInv.Id);
            bool isNeedDelete   = isDel && needPetBtn != null;
            if (isNotMore || isNeedDelete)
            {
                // The GameObject is destroyed and the entry removed, so the list never points at a
                // destroyed button.
                GameObject.Destroy(needPetBtn.gameObject);
                iconBtnList.Remove(needPetBtn);
            }
        }
    }

    // 单纯刷新宠物部分
    private void refreshPetList(Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo currSelectedNewInv = null, bool refreshGrid = true)
    {
        // 重新排序
        if (iconBtnList.Count == 0)
        {
            return;
        }
        // Sorting first lets the renaming below fix each button's grid position to its new index.
        sortIconList();

        for (int i = 0, max = iconBtnList.Count; i < max; ++i)
        {
            var onePet = iconBtnList[i].UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo;
            if (onePet == null)
                continue;

            // 宠物ID匹配成功
            var isMatch = (CurrSelectedInv != null && onePet.Id.Compare(CurrSelectedInv.Id));
            // A replacement is applied only to the button of the currently selected pet.
            var needNewOne = currSelectedNewInv != null;

            // 装备品质刷新后且替换item对应宠物
            if (isMatch && needNewOne)
            {
                // The button, the selection and the loop variable all take the new entry, so the
                // drawing below uses its quality and level.
                iconBtnList[i].UserData = currSelectedNewInv;
                CurrSelectedInv         = currSelectedNewInv;
                onePet                  = currSelectedNewInv;
            }

            // 按照排序设置重命名
            iconBtnList[i].name         = "pet_" + OtherExMethod.ToString(i, F.Zero3);

            var invInfo = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(onePet.InvCode);
            iconBtnList[i].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invInfo.quality);

            if (iconBtnList[i].txtLayers.Length > 0)
            {
                iconBtnList[i].txtLayers[0].text = string.Format("Lv.{0}", MOLStorage.getPetLevel(onePet.InvCode));
            }

            iconBtnList[i].showFrame(true);

            // The atlas is loaded only when the sprite has none yet; refreshPetIconList loads it
            // unconditionally.
            if (iconBtnList[i].contentSpr.atlas == null)
            {
                MoeOfLegends.Util.resMan.loadResource(
                    "prefabs/icons/" + invInfo.iconFileName, 
                    invInfo.iconFileName.Replace(".unity3d", string.Empty),
                    typeof(UIAtlas),
                    0,
                    MoeOfLegends.Util.onUISpriteLoaded, 
                    new MoeOfLegends.Util.UISpriteLoadedUserData(iconBtnList[i].contentSpr, invInfo.iconSpriteName),
                    "Icon",
                    false,
                    false);
            }
            iconBtnList[i].showContent(true);

            bool isInFormation = false;
            bool isLeader = false;
            if (iconBtnList[i].UserData != null)
            {
                var petInv = iconBtnList[i].UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo;
                if (petInv != null)
                {
                    // 判断是否在编队中
                    if (MoeOfLegends.Util.gameMan.player.isPetInFormation(petInv.Id, formationType))
                    {
                        isInFormation = true;
                    }

                    // 判断是否是队长
                    if (MoeOfLegends.Util.gameMan.player.isPetFormationLeader(petInv.Id, formationType))
                    {
                        isLeader = true;
                    }
                }

                // A missing hero config entry is only logged; getInfoById is still called with
                // that id below.
                if (!MoeOfLegends.Util.confMan.mobHeroConf.getUniqueIdMap().ContainsKey(invInfo.id))
                {
                    Debug.Log("MobHero Config Not find key : " + invInfo.id);
                }

                var petConf = MoeOfLegends.Util.confMan.mobHeroConf.getInfoById(invInfo.id);
                var clazz   = petConf.clazz;

                var r1          = 0L;
                // With name "X" and segment 2 the label reads "X+2"; a segment of 0 shows the name
                // alone.
                var segement    = MoeOfLegends.Util.gameMan.storage.getPetExpSegementInfo(onePet, out r1);
                var t           = TransformExMothod.FindAllChild<UILabel>(iconBtnList[i].transform, "lab_name");

                if (t != null)
                    t.text          = string.Format("{0}{1}", invInfo.name, segement == 0 ? string.Empty : "+" + segement);

                var leaderSpr = TransformExMothod.FindAllChild(iconBtnList[i].transform, "spr_leader");
                if (leaderSpr != null)
                    leaderSpr.SetActive(isLeader);

                var isFormationSpr = TransformExMothod.FindAllChild(iconBtnList[i].transform, "spr_is_formation");

                // The leader marker and the formation marker never show together; a leader shows
                // only its own.
                if (isFormationSpr != null)
                    isFormationSpr.SetActive((isInFormation && !isLeader));


                var heroClassSpr = TransformExMothod.FindAllChild<UISprite>(iconBtnList[i].transform, "spr_type");

                if (heroClassSpr != null)
                    heroClassSpr.spriteName = MOLHero.classIconSpriteNames[clazz];
            }
        }

        // Alphabetic sorting relies on the "pet_" index names assigned above.
        iconGrid.sorting = UIGrid.Sorting.Alphabetic;
        // 重排宠物格子grid
        iconGrid.repositionNow = refreshGrid;
        scrollView.ResetPosition();
    }

    // 刷新宠物基础资源
    private void refreshIconResource()
    {
        // This filter reads the type from invBaseConf by InvCode instead of through toInvBaseInfo.
        var invs = MoeOfLegends.Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.PET,
            inv =>
            {
                var invInfo = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(inv.InvCode);
                return invInfo.type == 6;
            });
        if(iconTemplate != null)
        {
            for (int i = 0; i < invs.Count; ++i)
            {
                // Storage entry i goes to button i, so there must be at least as many buttons as
                // entries.
                iconBtnList[i].UserData = invs[i];

                if (iconBtnList[i].txtLayers.Length > 0)
                {
                    iconBtnList[i].txtLayers[0].text = string.Format("Lv.{0}", MOLStorage.getPetLevel(invs[i].InvCode));
                }
            }
        }
        else
        {
            Debug.LogError("You must set pet template first.");
        }
        // Frame colours and atlases are set after every button has its data.
        refreshPetIconList();
    }

    // 列表图标排序
    private void sortIconList()
    {
        var topList = new List<NGUIExtraIconButton>();
        // Read before the list is replaced; when the old first button has no data, the first
        // sorted entry stays ahead of the formation members.
        var isNoSelect = iconBtnList[0].UserData == null;

        // Groups by quality, highest first, with -1 for buttons without data. Each quality group
        // is split by pet name, using "Hero" when there is no data. Pairs named "Hero" are moved
        // first, and grouping by quality again keeps that first-seen order.
        var softedBtnGroup = iconBtnList
                .GroupBy(iconBtn => iconBtn.UserDataTryAs<Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo, int>(
                c => MOLStorage.getPetQuality(c.InvCode),
                () => -1))
                .OrderByDescending(quaGroup => quaGroup.Key)
                .SelectMany(quaGroup => quaGroup.GroupBy(quaGroupItem =>
                    quaGroupItem.UserDataTryAs<Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo, string>(
                        c => MoeOfLegends.Util.confMan.invBaseConf.getInfoById(c.InvCode).name,
                        () => "Hero")),
                    (quaGroup, nameGroupItem) => new { quaGroup = quaGroup, nameGroupItem = nameGroupItem })
                .OrderByDescending(a => a.nameGroupItem.Key == "Hero")
                .GroupBy(a => a.quaGroup.Key, a => a.nameGroupItem)
                .ToArray();

        // The list is rebuilt from the ordered groups; the existing button objects are reused, not
        // recreated.
        iconBtnList = new InstantiateList<NGUIExtraIconButton>(iconTemplate);

        foreach (var quaGroup in softedBtnGroup)
            foreach (var nameGroupItem in quaGroup)
            {
                // Within one quality and name group, higher levels come first. For example,
                // quality 5 A (level 10), quality 5 B (level 20) and quality 3 A (level 30) stay
                // in that order, because quality ranks above level.
                var lvEnume = nameGroupItem.OrderByDescending(m => m.UserDataTryAs<Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo, int>(c => MOLStorage.getPetLevel(c.InvCode), ()=> 0)).ToArray();
                iconBtnList.AddRange(lvEnume);
            }

        // The slot set depends on formationType, so arena and normal formations are sorted
        // differently.
        var formationSlot = formationType == 0 ? MoeOfLegends.Util.gameMan.player.formationSlots : MoeOfLegends.Util.gameMan.player.arenaFormationSlots;
        for (int i = 0; i < formationSlot.Length; ++i)
        {
            // Empty slots and slots without a unit are skipped.
            if (formationSlot[i] == null || formationSlot[i].UnitId == null)
                continue;

            var curHeroBtn = iconBtnList.FirstOrDefault(m =>
            {
                if (m.UserData == null)
                    return false;

                var r = m.UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo;
                // Matches a slot unit to a pet by comparing its Time and ClockSeqAndNode fields.
                return (formationSlot[i].UnitId.Time == r.Id.Time &&  formationSlot[i].UnitId.ClockSeqAndNode == r.Id.ClockSeqAndNode);
            });
            if (curHeroBtn != null)
            {
                // Formation members leave the main list and are collected in slot order.
                iconBtnList.Remove(curHeroBtn);
                topList.Add(curHeroBtn);
            }
        }

        // Take and Skip here are deferred; they are enumerated by the AddRange calls that follow.
        var keptInFront = iconBtnList.Take(isNoSelect ? 1 : 0);
        var rest = iconBtnList.Skip(isNoSelect ? 1 : 0);

        // 反转
        topList.Reverse();
        // The final order is the kept first entry, then the formation members, then everything
        // else.
        iconBtnList = new InstantiateList<NGUIExtraIconButton>(iconTemplate);
        iconBtnList.AddRange(keptInFront);
        iconBtnList.AddRange(topList);
        iconBtnList.AddRange(rest);

        // 上移主角
        var leader = formationType == 0 ? MoeOfLegends.Util.gameMan.player.formationSlots.FirstOrDefault(m => m.IsLeader) : MoeOfLegends.Util.gameMan.player.arenaFormationSlots.FirstOrDefault(m => m.IsLeader);
        // The slot flagged IsLeader decides which button is handed to SwapToFirst.
        if (leader != null)
        {
            var leaderBtn = iconBtnList.FirstOrDefault(m => (m.UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo).Id.Compare(leader.UnitId));
            iconBtnList.SwapToFirst(leaderBtn);
        }
    }

    // 重置
    private void reset()
    {
        // Only the selection is cleared; buttons and the list are untouched.
        CurrSelectedInv = null;
    }

    // 刷新图标列表
    private void refreshPetIconList()
    {
        // Unlike refreshPetList, this loop requests the icon atlas for every button with data,
        // whether or not one is loaded.
        for (int i = 0, max = iconBtnList.Count; i < max; ++i)
        {
            if (iconBtnList[i].UserData == null)
                continue;

            var onePet = iconBtnList[i].UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo;

            var heroInvInfo = MoeOfLegends.Util.confMan.invBaseConf.getInfoById(onePet.InvCode);
            iconBtnList[i].frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)heroInvInfo.quality);
            iconBtnList[i].showFrame(true);

            // The bundle path is built from the icon file name, and the asset name is that file
            // name with ".unity3d" stripped. The callback applies the sprite to contentSpr once
            // loading completes.
            MoeOfLegends.Util.resMan.loadResource(
                "prefabs/icons/" + heroInvInfo.iconFileName, 
                heroInvInfo.iconFileName.Replace(".unity3d", string.Empty),
                typeof(UIAtlas),
                0,
                MoeOfLegends.Util.onUISpriteLoaded,
                new MoeOfLegends.Util.UISpriteLoadedUserData(iconBtnList[i].contentSpr, heroInvInfo.iconSpriteName),
                "Icon",
                false,
                false);
        }
    }

    // 检测是否发生了选中变化
    private bool detectionSelectChange(NGUIExtraIconButton btn, bool detectionLockHero = true, bool mandatoryCallbackNotify = true)
    {
        // A locked panel reports no change and raises no event.
        if (lockHeroToggle)
            return false;

        var isChanged = false;
        var inv       = btn.UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo;

        // Only a different pet resets the toggles, so reselecting the same pet leaves them as they
        // are.
        if (inv != CurrSelectedInv)
        {
            // Every toggle is cleared through SetValueEx before the chosen one is set, leaving at
            // most one toggle set by this path.
            iconBtnList.ForEach(m =>
            {
                var otherToggle = m.GetComponent<UIToggle>();
                if (otherToggle != null)
                    otherToggle.SetValueEx(false);
            });
            CurrSelectedInv   = inv;
            isChanged         = true;
            var toggle        = btn.GetComponent<UIToggle>();

            if (toggle != null)
                toggle.SetValueEx(true);

        }

        // When mandatoryCallbackNotify is true, listeners hear about the selection even if it did
        // not change.
        if (isChanged || mandatoryCallbackNotify)
        {
            if (onSelectChange != null)
            {
                onSelectChange(btn);
            }
        }

        // Callers such as resetToDefaultSelected pass this result on to their own callers.
        return isChanged;
    }

    // 玩家请求更改选择宠物
    private void onIconBtnClicked(NGUIExtraControl sender)
    {
        if (lockHeroToggle)
            return;
        var inv = sender.UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo;
        // Because the selection is stored first, detectionSelectChange sees no difference and
        // leaves the toggles alone. The listener still runs because mandatoryCallbackNotify
        // defaults to true.
        CurrSelectedInv = inv;

        detectionSelectChange(sender as NGUIExtraIconButton, false);
    }

    // ExtraCtrl SpringFinished
    private void onExtraCtrlSpringFinishedCallbacks(NGUIExtraControl sender)
    {
        // Ignores spring completions while the control is inactive in the hierarchy.
        if (!(sender as Component).gameObject.activeInHierarchy)
            return;

        NGUIExtraIconButton btn = null;

        var centerOnChild = ((sender as Component).GetComponent<UICenterOnChild>());
        if (centerOnChild != null)
        {

            // The button is taken from the object UICenterOnChild reports as centered.
            btn             = centerOnChild.centeredObject.GetComponent<NGUIExtraIconButton>();
            var userData    = btn.UserData as Com.BradeRio.MoeOfLegends.GameServer.Protocol.InventoryInfo;
            CurrSelectedInv        = userData;

            var toggle      = centerOnChild.centeredObject.GetComponent<UIToggle>();
            // This sets the toggle through value instead of SetValueEx, unlike
            // detectionSelectChange.
            toggle.value    = true;
        }
        // The selection is already stored, so this mainly raises onSelectChange through the
        // default mandatory notify.
        detectionSelectChange(btn, false);
    }

    #endregion
}
