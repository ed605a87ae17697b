/*
 * Shows a pet catalogue: a grid of pet icons built from the pet upgrade config and, for the
 * selected pet, a 3D model, seven base-attribute labels, description text, four skill icons with
 * press tooltips and a row of five quality points. setup records the initially selected inventory
 * code, builds the icon grid and then selects the matching icon. After that, icon clicks go
 * through refresh and left/right swipes go through changePreviewPet, and both end in the refresh*
 * helpers. currInvCode is the shared state: refreshEquipPanel compares against it to skip
 * reloading the same model, so callers assign it only after calling the helpers. Model, animation
 * and audio bundles load into the "Small" resource group, and earlier ones are released on a later
 * switch once that group has no pending tasks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod.IOSSafeLinq;
using Fenbemex.ExMethod.Collection;

/// <summary>
/// 宠物图鉴副面板
/// </summary>
public sealed class PetMapSubPanel : NGUIExtraSubWidget, IDynamicLoadMessage
{
    #region 常量

    private const int LEFT = 0x01;
    private const int RIGHT = 0x02;
    /// <summary>
    /// refreshEquipPanel treats this code as a request to clear the avatar point without loading
    /// another model.
    /// </summary>
    private const int INVALID = -1;

    #endregion

    #region 提示Obj

    public GameObject hoverPointRGO;
    public GameObject hoverPointLGO;
    public GameObject[] pointGOArr;

    #endregion

    #region Label Text

    public UILabel descLab;
    public UILabel nameLab;
    public UILabel lvLab;

    #endregion

    public UISprite heroTypeIconSpr;
    public UISprite topTipSpr;
    public UISprite bottomTipSpr;
    public UIScrollView scrollView;
    public NGUIExtraIconButton petIconTemplate;
    /// <summary>
    /// Pool of icon buttons cloned from petIconTemplate, created in initialize and filled by
    /// refreshAllPetIcons. Each button carries a Tuple of config info and owned inventory (or null)
    /// as UserData.
    /// </summary>
    public InstantiateList<NGUIExtraIconButton> petIconList;
    public UILabel bottomDesc2Lab;
    public UILabel[] attrPageLabArr;
    public GameObject iconViewGObj;
    public GameObject attributeStateGObj;
    public GameObject avatarCreatePoint;
    public NGUIExtraIconButton[] skillPreviewIconArr;
    public ScrollGestureWidget scrollGesture;
    public PetGroupSubPanel2 groupSubPanel;
    public GameObject pointsGO;

    /// <summary>
    /// 左右切换时currInvCode清空成-1,考虑外部自动显示请求
    /// </summary>
    private int currInvCode;

    /// <summary>
    /// 初始化时ivn动画会再播一次(连续播两次播)
    /// 这里加这个来做单次播控制
    /// </summary>
    private int initInvCode = 0;

    private bool aniIsPlay;

    private Vector2 primitePos;

    /// <summary>
    /// Mob resource entries whose character, animation and audio bundles were loaded into the
    /// "Small" group. refreshEquipPanel releases them in bulk and never adds the entry for
    /// initInvCode.
    /// </summary>
    private readonly List<MobResourceConf.Info> loadedMobResInfoList = new List<MobResourceConf.Info>();

    /// <summary>
    /// Consumed in starting; when it is null nothing is called.
    /// </summary>
    public Action startMessageCallback
    {
        get;
        set;
    }

    /// <summary>
    /// initInvCode must be captured before selectedIconFromInvCode reaches refreshEquipPanel, so
    /// the first pet's resources stay out of loadedMobResInfoList. The icon grid must exist before
    /// selection, because selectedIconFromInvCode searches petIconList.
    /// </summary>
    public void setup(PetPanel2 petPanel)
    {
        initInvCode = petPanel.iconChoosePanel.currSelectedInv.InvCode;

        refreshAllPetIcons();
        selectedIconFromInvCode(petPanel.iconChoosePanel.currSelectedInv);

        groupSubPanel.init(petPanel);
    }

    /// <summary>
    /// Serialized references left empty in the inspector are found by child name. pointGOArr (5
    /// entries) and attrPageLabArr (7 entries) are rebuilt every time, whatever the inspector held.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();

        #region 组件查找

        // Falls back to four children named from the pet_skill_icon_{0} pattern.
        // refreshSkillPreviewInfo indexes entries 0 to 3, so at least four are needed.
        if (skillPreviewIconArr.Length == 0)
        {
            skillPreviewIconArr = transform.FindArrayAllChild<NGUIExtraIconButton>("pet_skill_icon_{0}", 4);
        }

        // Every skill icon reports both press and release to onSkillBtnPress, which shows or hides
        // the tooltip.
        skillPreviewIconArr.ForEach(m => m.pressCallbacks.Add(onSkillBtnPress));

        // Five points, one per quality from 1 to 5; refreshBottomPoints lights entry quality - 1.
        pointGOArr = new GameObject[5];
        for (int i = 0; i < pointGOArr.Length; i++)
        {
            pointGOArr[i] = Util.getChildBone(CachedTr, "point_" + OtherExMethod.ToString(i, F.Char26)).gameObject;
        }

        if (scrollGesture == null)
        {
            scrollGesture = GetComponent<ScrollGestureWidget>();
        }

        if (groupSubPanel == null)
        {
            groupSubPanel = getChildControl<PetGroupSubPanel2>("group_skill");
        }

        // When the group panel has a PullToggleWidget, its unfold-finished event triggers a redraw
        // of the group scroll view.
        PullToggleWidget pullToggleWidget = groupSubPanel.GetComponent<PullToggleWidget>();
        if (pullToggleWidget != null)
        {
            pullToggleWidget.onUnFoldOverCallback += onPetMapSubPanelUnFoldOverCallback;
        }

        if (descLab == null)
        {
            descLab = getChildControl<UILabel>("lab_desc");
        }

        if (bottomDesc2Lab == null)
        {
            bottomDesc2Lab = getChildControl<UILabel>("lab_desc2");
        }

        if (nameLab == null)
        {
            nameLab = getChildControl<UILabel>("lab_name2");
        }

        if (lvLab == null)
        {
            lvLab = getChildControl<UILabel>("lab_lv");
        }

        if (heroTypeIconSpr == null)
        {
            heroTypeIconSpr = getChildControl<UISprite>("spr_hero_type_icon");
        }

        if (topTipSpr == null)
        {
            topTipSpr = getChildControl<UISprite>("spr_top_tip");
        }

        if (bottomTipSpr == null)
        {
            bottomTipSpr = getChildControl<UISprite>("spr_bottom_tip");
        }

        if (scrollView == null)
        {
            scrollView = getChildControl<UIScrollView>("scroll_view");
        }

        if (petIconTemplate == null)
        {
            petIconTemplate = getChildControl<NGUIExtraIconButton>("pet_icon_template");
        }

        if (pointsGO == null)
        {
            pointsGO = transform.FindAllChild("point_tips");
        }

        if (avatarCreatePoint == null)
        {
            avatarCreatePoint = transform.FindAllChild("avatar_create_point");
        }

        // The template serves only as the clone source for petIconList and stays hidden.
        petIconTemplate.CachedGo.SetActive(false);

        // Seven labels in the order refreshCurrAttribute fills them: HP first, then the six other
        // stats.
        attrPageLabArr = new UILabel[7];
        for (int i = 0; i < attrPageLabArr.Length; i++)
        {
            attrPageLabArr[i] = getChildControl<UILabel>("lab_attr_" + i);
        }

        if (iconViewGObj == null)
        {
            iconViewGObj = Util.getChildBone(CachedTr, "icon_view_state").gameObject;
        }

        if (attributeStateGObj == null)
        {
            attributeStateGObj = Util.getChildBone(CachedTr, "attribute_state").gameObject;
        }

        petIconList = new InstantiateList<NGUIExtraIconButton>(petIconTemplate);

        // Both tips start hidden; refreshAllPetIcons shows the bottom one when more than 25 icons
        // exist.
        bottomTipSpr.cachedGameObject.SetActive(false);
        topTipSpr.cachedGameObject.SetActive(false);

        #endregion
    }

    protected override void starting()
    {
        base.starting();
        if (startMessageCallback != null)
        {
            startMessageCallback();
        }
    }

    protected override void terminate()
    {
        base.terminate();
    }

    /// <summary>
    /// Pairs with the subscription in OnEnable, so a disabled panel stops reacting to swipes and
    /// re-enabling does not add a second handler.
    /// </summary>
    void OnDisable()
    {
        scrollGesture.OnScrollTriggerCallback -= onScrollTriggerCallback;
    }

    /// <summary>
    /// 获取触屏的世界坐标
    /// </summary>
    /// <returns></returns>
    private Vector2 getTouchSource()
    {
        // Mouse position is divided by the screen size and clamped to 0..1 to get a viewport
        // point, which the UI camera then maps to world space. For example, (480, 320) on a 960 x
        // 640 screen gives (0.5, 0.5). The z the camera returns is dropped by the Vector2 result.
        Vector2 res = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

        res.x = Mathf.Clamp01(res.x / Screen.width);
        res.y = Mathf.Clamp01(res.y / Screen.height);

        res = Util.nguiExtraMan.uiCamera.camera.ViewportToWorldPoint(res);

        return res;
    }

    private void OnEnable()
    {
        // Re-shows the last pet after the panel is re-enabled. While currInvCode is still 0,
        // before any selection, refresh only hides the class icon.
        refresh(currInvCode);

        // Any model already under the avatar point plays its idle1 clip again.
        avatarCreatePoint.transform.ChildForEach(m =>
        {
            if (m.animation != null)
            {
                m.animation.Play("idle1");
            }
        });

        if (scrollGesture != null)
        {
            scrollGesture.OnScrollTriggerCallback += onScrollTriggerCallback;
        }
    }

    private void Update()
    {
    }

    /// <summary>
    /// 左右切换
    /// true = 小星星 + 1 ,这个情况需要检测明星等级是不是已经5了
    /// falst = 小星星 - 1
    /// 检测当前明星等级是否小于某星星等级,小于显示什么对象,大于或等于显示什么对象
    /// </summary>
    private void changePreviewPet(bool addOrSub)
    {
        int invCode;
        // The pet type is read once, so both wrap targets below stay within the same pet type.
        int petType = MOLStorage.getPetType(currInvCode);
        //  添加小星星的代码,当你已经是5星星的时候怎么处理(这里的处理是循环)
        if (!Util.confMan.invBaseConf.getUniqueIdMap().ContainsKey(addOrSub ? currInvCode + 1000000 : currInvCode - 1000000) || (addOrSub && MOLStorage.getPetQuality(currInvCode) + 1 > 5))
        {
            // Wraps when the stepped code is missing from invBaseConf, or when stepping up from
            // quality 5. Stepping up then goes to getPetInvCode(petType, 1, 70) and stepping down
            // goes to getPetInvCode(petType, 5, 70).
            invCode = addOrSub ? MOLStorage.getPetInvCode(petType, 1, 70) : MOLStorage.getPetInvCode(petType, 5, 70);
        }
        else
        {
            // Otherwise the code moves by exactly 1000000 in the chosen direction.
            invCode = addOrSub ? currInvCode + 1000000 : currInvCode - 1000000;
        }

        // currInvCode still holds the old code here, so refreshEquipPanel sees a change and
        // reloads the model; the field is updated only after all three refreshes. Skill previews
        // and the group panel are not refreshed by a swipe.
        refreshEquipPanel(invCode);
        refreshCurrAttribute(invCode);
        refreshBottomPoints(invCode);
        currInvCode = invCode;
    }

    private void refreshBottomPoints(int invCode)
    {
        // quality must be 1 to 5 because it indexes pointGOArr directly. All points are first
        // given the disabled look, then only the one for this quality is lit; quality 3, for
        // example, lights entry 2.
        int quality = MOLStorage.getPetQuality(invCode);

        pointGOArr.ForEach(m => m.transform.FindAllChild<UISprite>("spr_point_disable").cachedGameObject.SetActive(true));
        pointGOArr.ForEach(m => m.transform.FindAllChild<UISprite>("spr_point_enable").cachedGameObject.SetActive(false));
        pointGOArr[quality - 1].transform.FindAllChild<UISprite>("spr_point_enable").cachedGameObject.SetActive(true);
    }

    private void refresh(int invCode)
    {
        // 0 is the field's initial value, meaning nothing has been selected yet. In that case only
        // the class icon is hidden and currInvCode stays 0.
        if (invCode == 0)
        {
            heroTypeIconSpr.cachedGameObject.SetActive(false);
            return;
        }

        refreshCurrAttribute(invCode);
        refreshEquipPanel(invCode);
        refreshBottomPoints(invCode);
        // Whether the player owns a pet with this exact code decides the skill lookup key and
        // whether swiping is allowed.
        refreshSkillPreviewInfo(invCode, OtherExMethod.findPetFromInvCode(Util.gameMan.storage, invCode) != null);

        groupSubPanel.refreshSkillInfoGrid(invCode);

        // Assigned last, after refreshEquipPanel has compared against the old value.
        currInvCode = invCode;
    }

    private void refreshSkillPreviewInfo(int invCode, bool hasPet)
    {
        // Skill ids are taken in a fixed order (normal, special, passive, leader) to match icon
        // slots 0 to 3.
        MobHeroConf.Info mobHeroConfInfo = Util.confMan.mobHeroConf.getInfoById(invCode);
        int[] idArr = new int[4] { mobHeroConfInfo.normalSkillId, mobHeroConfInfo.specialSkillId, mobHeroConfInfo.passiveSkillId, mobHeroConfInfo.leaderSkillId };

        for (int i = 0; i < idArr.Length; i++)
        {
            // The learn entry's second key is 1 when the pet is owned and 0 otherwise. Its id then
            // selects the action entry at key level 1, which supplies the icon, the name and the
            // tooltip data.
            SkillLearnConf.Info skillLearnInfo = Util.confMan.skillLearnConf.getInfoByJoin(new SkillLearnConf.JoinKey(idArr[i], (hasPet ? 1 : 0)));
            SkillActionConf.Info skillActionInfo = Util.confMan.skillActionConf.getInfoByJoin(new SkillActionConf.JoinKey(skillLearnInfo.id, 1));

            // The atlas bundle path is prefabs/icons/ plus the file name, and the asset name is
            // that file name without .unity3d. Util.onUISpriteLoaded applies the sprite to the
            // icon when loading finishes.
            Util.resMan.loadResource("prefabs/icons/" + skillActionInfo.iconFileName, skillActionInfo.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(skillPreviewIconArr[i].contentSpr, skillActionInfo.iconSpriteName), "Icon", false, false);

            skillPreviewIconArr[i].textLab.text = skillActionInfo.name;
            // onSkillBtnPress reads this tuple back to fill the tooltip.
            skillPreviewIconArr[i].UserData = new Tuple<SkillActionConf.Info, SkillLearnConf.Info>(skillActionInfo, skillLearnInfo);
        }

        // Quality points and left/right swiping are available only for an owned pet.
        pointsGO.SetActive(hasPet);
        if (scrollGesture != null)
        {
            scrollGesture.enabled = hasPet;
        }
    }

    private void refreshCurrAttribute(int invCode)
    {
        int petType = MOLStorage.getPetType(invCode);
        // Stats and descriptions always come from one code per pet type, whatever quality was
        // passed in. For pet type 12 this gives 75000000 + 12000 + 70 = 75012070.
        invCode = 75000000 + petType * 1000 + 70;

        // The buffer has 30 slots, but only indices 0 to 6 are shown.
        int[] intArray = new int[30];
        MOLStorage.fetchPetBaseAttributes(invCode, ref intArray);

        // Label 0 shows HP from index 6; labels 1 to 6 show indices 0 to 5 in order.
        attrPageLabArr[0].text = string.Format("[ffffff]{0}:      {1}[-]", MOLHero.getAttributeName(MOLHero.AttributeType.HP), intArray[6].ToString());
        attrPageLabArr[1].text = string.Format("[ffffff]{0}:      {1}[-]", MOLHero.getAttributeName(MOLHero.AttributeType.PHYSICAL_DAMAGE), intArray[0].ToString());
        attrPageLabArr[2].text = string.Format("[ffffff]{0}:      {1}[-]", MOLHero.getAttributeName(MOLHero.AttributeType.PHYSICAL_DEFENSE), intArray[1].ToString());
        attrPageLabArr[3].text = string.Format("[ffffff]{0}:      {1}[-]", MOLHero.getAttributeName(MOLHero.AttributeType.MAGICAL_DAMAGE), intArray[2].ToString());
        attrPageLabArr[4].text = string.Format("[ffffff]{0}:      {1}[-]", MOLHero.getAttributeName(MOLHero.AttributeType.MAGICAL_DEFENSE), intArray[3].ToString());
        attrPageLabArr[5].text = string.Format("[ffffff]{0}:      {1}[-]", MOLHero.getAttributeName(MOLHero.AttributeType.CRIT_RATING), intArray[4].ToString());
        attrPageLabArr[6].text = string.Format("[ffffff]{0}:      {1}[-]", MOLHero.getAttributeName(MOLHero.AttributeType.PARRY_RATING), intArray[5].ToString());

        // The pet description holds '|'-separated parts: part 0 goes to the upper label and part 3
        // to the lower one.
        descLab.text = Util.confMan.invBaseConf.getInfoById(invCode).getPetDesc().Split('|')[0];
        // With fewer than four parts the index throws. The catch then logs the whole description
        // and leaves the lower label's previous text in place.
        try
        {
            bottomDesc2Lab.text = Util.confMan.invBaseConf.getInfoById(invCode).getPetDesc().Split('|')[3];
        }
        catch (Exception)
        {
            UnityEngine.Debug.Log("Util.confMan.invBaseConf.getInfoById(invCode).desc: " + Util.confMan.invBaseConf.getInfoById(invCode).getPetDesc());
        }
    }

    private void refreshAllPetIcons()
    {
        // Builds one icon per pet type that has a quality-5 upgrade entry, using code 75000000 +
        // petType * 1000 + 1 (type 12 gives 75012001). An icon is kept only if both invBaseConf
        // and mobHeroConf contain that code.
        Dictionary<PetUpgradeConf.JoinKey, PetUpgradeConf.Info> joinMap = Util.confMan.petUpgradeConf.getJoinMap();
        List<InvBaseConf.Info> filterResult = new List<InvBaseConf.Info>();
        foreach (var pair in joinMap)
        {
            if (pair.Key.quality != 0x5)
            {
                continue;
            }

            int invCode = 75000000 + pair.Key.petType * 1000
                + 1;
            if (!Util.confMan.invBaseConf.getUniqueIdMap().ContainsKey(invCode))
            {
                continue;
            }

            InvBaseConf.Info invBaseInfo = Util.confMan.invBaseConf.getInfoById(invCode);
            filterResult.Add(invBaseInfo);
        }

        // 最后把已有公式的过滤
        filterResult = filterResult.Where<InvBaseConf.Info>(m => Util.confMan.mobHeroConf.getUniqueIdMap().ContainsKey(m.id)).ToList();

        // Orders icons by class rank: the mapping gives class 0 rank 0, class 2 rank 1, class 4
        // rank 2, class 3 rank 3, class 1 rank 4 and class 5 rank 5. Classes therefore appear as
        // 0, 2, 4, 3, 1, 5, and clazz must be 0 to 5.
        filterResult.Sort((l, r) =>
            {
                int[] mapping = { 0, 4, 1, 3, 2, 5 };
                return mapping[Util.confMan.mobHeroConf.getInfoById(l.id).clazz] - mapping[Util.confMan.mobHeroConf.getInfoById(r.id).clazz];
            });

        // More than 25 icons shows the bottom tip sprite.
        bool showBottomSpr = filterResult.Count > 25;
        bottomTipSpr.cachedGameObject.SetActive(showBottomSpr);

        petIconList.BeginCreateBlock();
        for (int i = 0; i < filterResult.Count; i++)
        {
            NGUIExtraIconButton iconBtn = petIconList.Create();
            Util.resMan.loadResource("prefabs/icons/" + filterResult[i].iconFileName, filterResult[i].iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(iconBtn.contentSpr, filterResult[i].iconSpriteName), "Icon", false, false);

            // The icon shows the player's highest-quality pet of the same type: the list is sorted
            // ascending by quality and then reversed. FirstOrDefault gives null when no pet of
            // that type is owned.
            List<InventoryInfo> petInvInfoList = Util.gameMan.storage.getInventoriesByFilter(MOLStorage.SlotType.PET, m => MOLStorage.getPetType(m.InvCode) == MOLStorage.getPetType(filterResult[i].id));
            petInvInfoList.Sort((l, r) => MOLStorage.getPetQuality(l.InvCode) - MOLStorage.getPetQuality(r.InvCode));
            petInvInfoList.Reverse();
            InventoryInfo petInvInfo = petInvInfoList.FirstOrDefault();

            // Unowned pets show no level, a black overlay and a LEGENDARY-colored frame. Owned
            // pets show their level and their own quality color, with the class sprite raised to
            // depth 44.
            iconBtn.txtLayers[0].text = petInvInfo==null?string.Empty: string.Format("Lv.{0}",MOLStorage.getPetLevel(petInvInfo.InvCode));

            UISprite heroTypeSpr = iconBtn.transform.FindAllChild<UISprite>("spr_type");
            UISprite sprBlackBg = iconBtn.transform.FindAllChild<UISprite>("spr_black");
            sprBlackBg.cachedGameObject.SetActive(petInvInfo == null);

            int clazzType = Util.confMan.mobHeroConf.getInfoById(filterResult[i].id).clazz;
            heroTypeSpr.spriteName = MOLHero.classIconSpriteNames[clazzType];
            if (petInvInfo != null)
            {
                heroTypeSpr.depth = 44;
            }

            iconBtn.txtLayers[1].text = filterResult[i].name;
            iconBtn.showFrame(true);
            if (petInvInfo != null)
            {
                iconBtn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)Util.confMan.invBaseConf.getInfoById(petInvInfo.InvCode).quality);
            }
            else
            {
                iconBtn.frameSpr.color = MOLStorage.getQualityColor(MOLStorage.Quality.LEGENDARY);
            }

            heroTypeSpr.cachedGameObject.SetActive(true);
            // onIconBtnClicked and selectedIconFromInvCode both read this tuple; Item2 is null for
            // an unowned pet.
            iconBtn.UserData = new Tuple<InvBaseConf.Info, InventoryInfo>(filterResult[i], petInvInfo);

            iconBtn.showContent(true);
            // Clearing first leaves exactly one click handler on the button.
            iconBtn.clickCallbacks.Clear();
            iconBtn.clickCallbacks.Add(onIconBtnClicked);
        }
        petIconList.EndCreateBlock();

        petIconList.PositionGridVSort(new Vector2(10, 0), 115, -123, 4);
    }

    /// <summary>
    /// 刷新主角装备面板上的信息
    /// </summary>
    /// <param name="invCode"></param>
    private void refreshEquipPanel(int invCode)
    {
        // Returns early when the code is already shown, which is why callers update currInvCode
        // after this call. Otherwise any existing model is destroyed before the table checks, so a
        // failed lookup leaves the avatar point empty.
        if (currInvCode == invCode)
        {
            return;
        }

        avatarCreatePoint.transform.ChildForEach(m => GameObject.Destroy(m.gameObject));

        if (invCode == INVALID)
        {
            return;
        }
        if (!Util.confMan.mobHeroConf.getUniqueIdMap().ContainsKey(invCode))
        {
            Debug.LogError("Not find mob hero table conf : " + invCode);
            return;
        }

        MobHeroConf.Info mobHeroConfInfo = Util.confMan.mobHeroConf.getInfoById(invCode);
        if (!Util.confMan.mobResourceConf.getUniqueIdMap().ContainsKey(mobHeroConfInfo.resId))
        {
            Debug.LogError("Not find mob resource table conf : " + mobHeroConfInfo.resId);
            return;
        }

        int clazzType = Util.confMan.mobHeroConf.getInfoById(invCode).clazz;
        heroTypeIconSpr.spriteName = MOLHero.classIconSpriteNames[clazzType];
        heroTypeIconSpr.cachedGameObject.SetActive(true);

        nameLab.text = Util.confMan.invBaseConf.getInfoById(invCode).getNameWithQualityColor();
        // The level is derived from the code itself, not from an owned inventory.
        lvLab.text = string.Format("[904a27]Lv.{0}[-]", MOLStorage.getPetLevel(invCode));

        MobResourceConf.Info mobResInfo = Util.confMan.mobResourceConf.getInfoById(mobHeroConfInfo.resId);

        // Earlier bundles are released only when the list is non-empty and the Small group has no
        // pending tasks. Otherwise they stay listed and are released on a later switch.
        if (loadedMobResInfoList.Count > 0 && Util.resMan.getGroupTaskCount("Small") == 0)
        {
            for (int i = 0; i < loadedMobResInfoList.Count; i++)
            {
                Util.resMan.removeResource("Small", "prefabs/characters/" + loadedMobResInfoList[i].filename, false);
                Util.resMan.removeResource("Small", "prefabs/animations/" + loadedMobResInfoList[i].animFilename, false);
                Util.resMan.removeResource("Small", "prefabs/audios/" + loadedMobResInfoList[i].animFilename, false);
            }

            loadedMobResInfoList.Clear();
        }

        //加载一次
        Util.resMan.loadResource("prefabs/characters/" + mobResInfo.filename, mobResInfo.objectName, typeof(MOLMob), 0, Util.onUIAvatarLoaded, avatarCreatePoint.transform, "Small", false, false);
        // The model, the idle1 animation clip and the audio all load into the Small group with
        // avatarCreatePoint as parent, using the same paths the release loop above removes.
        Util.resMan.loadResource("prefabs/animations/" + mobResInfo.animFilename, "idle1", typeof(AnimationClip), 0, Util.onUIAvatarAnimationLoaded, avatarCreatePoint.transform, "Small", false, false);
        Util.resMan.loadResource("prefabs/audios/" + mobResInfo.animFilename, mobResInfo.animFilename.Replace(".unity3d", string.Empty), typeof(AudioClip), 0, (assetBundle, asset, url, objectName, type, version, userData, resGroup, progress, error) =>
        {
            Util.onUIAvatarAudioLoaded(assetBundle, asset, url, objectName, type, version, userData, resGroup, progress, error);
            // Once the audio load reports full progress and a model child exists, OnClick runs on
            // the first child's UIAvatar.
            if (progress >= 1f)
            {
                Transform parentTrans = userData as Transform;
                if (parentTrans != null && parentTrans && parentTrans.gameObject && parentTrans.childCount > 0)
                {
                    Transform childTrans = parentTrans.GetChild(0);
                    UIAvatar uia = childTrans.gameObject.GetComponent<UIAvatar>();
                    if (uia != null)
                    {
                        uia.OnClick();
                    }
                }
            }
        }, avatarCreatePoint.transform, "Small", false, false);

        // The initial pet's entry is never added, so the release loop never removes its bundles.
        if (invCode != initInvCode)
        {
            loadedMobResInfoList.Add(mobResInfo);
        }
    }

    /// <summary>
    /// Finds the icon whose owned inventory Id matches currPet, falling back to the first icon when
    /// none does. It turns that icon's toggle on and then shows currPet's own code. A null pet does
    /// nothing.
    /// </summary>
    private void selectedIconFromInvCode(InventoryInfo currPet)
    {
        if (currPet == null)
        {
            return;
        }

        NGUIExtraIconButton filterResult = petIconList.FirstOrDefault(m => m.UserDataTryAs<Tuple<InvBaseConf.Info, InventoryInfo>, bool>(c => c.Item2 == null ? false : c.Item2.Id.Compare(currPet.Id), () => false));
        if (filterResult == null)
        {
            filterResult = petIconList.FirstOrDefault();
        }

        UIToggle toggle = filterResult.GetComponent<UIToggle>();
        if (toggle != null)
        {
            toggle.value = true;
        }

        refresh(currPet.InvCode);
    }

    /// <summary>
    /// 获取技能表格信息 
    /// </summary>
    /// <param name="invCode"></param>
    /// <param name="getId"></param>
    /// <returns></returns>
    private SkillActionConf.Info getSkillActionConfInfo(int invCode, Func<MobHeroConf.Info, int> getId)
    {
        // Looks up the mob hero row, takes a skill id from it through getId, and returns the skill
        // action entry at key level 1. When that key is absent it logs and returns null.
        SkillActionConf.Info res = null;
        if (!Util.confMan.mobHeroConf.getUniqueIdMap().ContainsKey(invCode))
        {
            Debug.LogError("Not find table! mob hero conf invCode:" + invCode);
            UnityEngine.Debug.LogError("Not find table! mob hero conf invCode:" + invCode);
        }
        MobHeroConf.Info mobHeroConfInfo = Util.confMan.mobHeroConf.getInfoById(invCode);

        SkillActionConf.JoinKey maxLevelJk = new SkillActionConf.JoinKey(getId(mobHeroConfInfo), 1);

        if (Util.confMan.skillActionConf.getJoinMap().ContainsKey(maxLevelJk))
        {
            res = Util.confMan.skillActionConf.getInfoByJoin(maxLevelJk);
        }
        else
        {
            UnityEngine.Debug.LogError("Not find table! skill action conf map id" + maxLevelJk.id);
            UnityEngine.Debug.LogError("Not find table! skill action conf map lv" + maxLevelJk.level);
        }
        return res;
    }

    #region Callback

    private void onScrollTriggerCallback(ScrollGestureWidget.LeftOrRight leftOrRight)
    {
        // A Left swipe steps the quality up; any other direction steps it down.
        changePreviewPet(leftOrRight == ScrollGestureWidget.LeftOrRight.Left);
    }

    private void onPetMapSubPanelUnFoldOverCallback()
    {
        // Invalidating the group scroll view panel and its children after the unfold finishes
        // makes it rebuild its widgets.
        groupSubPanel.transform.FindAllChild<UIPanel>("group_scroll_view").Invalidate(true);
    }

    private void onSkillBtnPress(NGUIExtraControl sender, bool toggle)
    {
        // Releasing the press hides tooltip 0; pressing fills and shows it.
        if (!toggle)
        {
            Util.nguiExtraMan.uiTooltip.tooltips[0].hide();
            return;
        }

        NGUIExtraIconButton btn = sender as NGUIExtraIconButton;

        Tuple<SkillActionConf.Info, SkillLearnConf.Info> userData = sender.UserData as Tuple<SkillActionConf.Info, SkillLearnConf.Info>;

        // Only the first '|'-separated part of the learn description is shown.
        string[] desc = userData.Item2.desc.Split('|');

        // The title uses the icon's current atlas and sprite, so the tooltip shows whatever icon
        // has been applied so far.
        Util.nguiExtraMan.uiTooltip.tooltips[0].setTitle(btn.contentSpr.atlas, btn.contentSpr.spriteName, userData.Item1.name, string.Empty).setText(desc[0]);
        Util.nguiExtraMan.uiTooltip.tooltips[0].showWithMouse(Vector2.zero, Vector2.zero);
    }

    private void onIconBtnClicked(NGUIExtraControl sender)
    {
        Tuple<InvBaseConf.Info, InventoryInfo> userData = sender.UserData as Tuple<InvBaseConf.Info, InventoryInfo>;

        // Unowned pets are shown by their config id, owned ones by their inventory code, which can
        // differ from the config id in quality.
        if (userData.Item2 == null)
        {
            refresh(userData.Item1.id);
        }
        else
        {
            refresh(userData.Item2.InvCode);
        }
    }

    #endregion
}
