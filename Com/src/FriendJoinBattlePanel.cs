/*
 * Shows a pre-battle screen that lines up the player's own formation slots against the enemy slots
 * of one wave. Before a team challenge is sent, one help friend may be added to the player's side.
 * setup stores the challenge and enemy party, starting builds enemy avatars from the party's hero
 * ids and own slots from the player's saved formation, and initialize asks the server for the
 * help-friend list. Each own slot button carries a FormationSct as UserData; clicks and drags
 * replace or swap these records, and refresh redraws icons, avatars, colours and class-advantage
 * markers from them. The start button turns the filled slots into a ChallengeTeamRequest, and an
 * OK reply closes the panel.
 */
using UnityEngine;
using Fenbemex.ExMethod.IOSSafeLinq;
using System;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using System.Collections.Generic;
using Org.ValvoLix.Roc;
using Fenbemex;
using Fenbemex.ExMethod.Collection;
using MoeOfLegends;

public sealed class FriendJoinBattlePanel : NGUIExtraWidget
{
    /// <summary>
    /// Slot record kept as UserData on each own slot button. inx is its position in selfSlotBtnArr,
    /// selfAvatarTrs and tweens, while slot is the formation slot index sent to the server; swapBtn
    /// and setBtnUserData keep both tied to the button rather than to the record.
    /// </summary>
    public class FormationSct
    {
        /// <summary>
        /// Owner of the unit: the local player for own units, the friend's id for help friends, and
        /// null once a help friend is removed from the board.
        /// </summary>
        public Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID playerId;
        public Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID unitId;
        public Transform avatar;
        public string friendName;
        public bool isLeader;
        public bool isHelpFriend;
        /// <summary>
        /// When true, setSlotAvatar rebuilds the slot's 3D model on the next refresh and then
        /// clears it; every constructor, swap and replacement sets it.
        /// </summary>
        public bool isDirty;
        /// <summary>
        /// Class id used as a key into restrictionMap and MOLHero.classIconSpriteNames; own units
        /// get it in initSelfSlotBtnArr, help friends from the pet's hero config.
        /// </summary>
        public int clazz;
        /// <summary>
        /// Hero config id that drives the icon and model lookups; for a help friend it is the pet
        /// id.
        /// </summary>
        public int invCode;
        public int slot;
        public int inx;
        /// <summary>
        /// Empty records keep their inx and slot so they can still be swapped with or filled, but
        /// they are skipped when the challenge request is built.
        /// </summary>
        public bool isEmptySlot;
        /// <summary>
        /// Set only for help friends; a real friend shows the friend-type sprite and 6 wins points
        /// instead of 3, and is never stored as the recommended friend.
        /// </summary>
        public bool isReal;


        /// <summary>
        /// Base constructor used by the others; every other field stays at its default.
        /// </summary>
        public FormationSct(int inx, bool isEmptySlot)
        {
            this.inx = inx;
            this.isEmptySlot = isEmptySlot;
        }
        /// <summary>
        /// Builds an own unit from the player's saved formation. invCode and clazz stay 0 here and
        /// are filled by initSelfSlotBtnArr once the inventory entry is found.
        /// </summary>
        public FormationSct(Com.BradeRio.MoeOfLegends.GameServer.Protocol.FightFormationSlot fightSlot, int inx, bool isEmptySlot)
            : this(inx, isEmptySlot)
        {
            playerId = Util.gameMan.player.id;
            unitId = fightSlot.UnitId;
            isLeader = fightSlot.IsLeader;
            slot = fightSlot.SlotIndex;
            isDirty = true;
        }
        /// <summary>
        /// Builds a help-friend record; isLeader is forced false, so a friend is never sent as
        /// leader.
        /// </summary>
        public FormationSct(Com.BradeRio.MoeOfLegends.GameServer.Protocol.FightFriendHelpInfo friendHelpInfo, int inx, bool isEmptySlot)
            : this(inx, isEmptySlot)
        {
            friendName = friendHelpInfo.RoleName;
            unitId = friendHelpInfo.UnitId;
            invCode = friendHelpInfo.PetId;
            playerId = friendHelpInfo.FriendId;
            clazz = Util.confMan.mobHeroConf.getInfoById(friendHelpInfo.PetId).clazz;
            isReal = friendHelpInfo.IsReal;
            isHelpFriend = true;
            isDirty = true;
            isLeader = false;
        }


        /// <summary>
        /// Debug text; it prints isLeader under the label isHero.
        /// </summary>
        public override string ToString()
        {
            return string.Concat("isHero: ", isLeader, " isEmptySlot: ", isEmptySlot, " playerId==null: ", playerId == null, " slot: ", slot, " Index: ", inx);
        }

        /// <summary>
        /// Moves each record to the other button while each button keeps its own position. slot and
        /// inx are exchanged first, then the objects change buttons. Example: btnL holds A (inx 0,
        /// slot 0) and btnR holds B (inx 4, slot 4); afterwards btnL holds B with inx 0, slot 0 and
        /// btnR holds A with inx 4, slot 4. Both records are marked dirty so their avatars are
        /// rebuilt at the new place.
        /// </summary>
        public static void swapBtn(NGUIExtraIconButton btnL, NGUIExtraIconButton btnR)
        {
            FormationSct left = btnR.UserData as FormationSct;
            FormationSct right = btnL.UserData as FormationSct;
            int slot = left.slot;
            int inx = left.inx;
            left.slot = right.slot;
            left.inx = right.inx;
            left.isDirty = true;
            right.slot = slot;
            right.inx = inx;
            right.isDirty = true;
            btnR.UserData = left;
            btnL.UserData = right;

            object obj = btnR.UserData;
            btnR.UserData = btnL.UserData;
            btnL.UserData = obj;
        }

        /// <summary>
        /// Puts newSct on btn in place of its current record and copies that record's inx and slot,
        /// so the new record lands exactly where the old one was. The button must already hold a
        /// FormationSct.
        /// </summary>
        public static void setBtnUserData(NGUIExtraIconButton btn, FormationSct newSct)
        {
            FormationSct left = btn.UserData as FormationSct;
            newSct.slot = left.slot;
            newSct.inx = left.inx;
            newSct.isDirty = true;
            btn.UserData = newSct;
        }
    }

    public GroupSkillTipSubPanel groupSkillTipPanel;
    public NGUIExtraButton equipBtn;
    public NGUIExtraButton formationBtn;
    public NGUIExtraButton closeDragSubPanelBtn;
    public GameObject slotGroupGobj;
    public UILabel bottomDescLab;
    public NGUIExtraIconButton friendTemplateBtn;
    public GameObject dragStateSubPanelGobj;
    public NGUIExtraButton starWarBtn;
    public NGUIExtraButton inviteFriendBtn;
    /// <summary>
    /// Own slot buttons; the marker logic in refresh reads the first six as three columns, index i
    /// in front and i + 3 behind.
    /// </summary>
    public NGUIExtraIconButton[] selfSlotBtnArr;
    /// <summary>
    /// Enemy slot buttons, paired one to one with the entries of saveEnemyClazz; refresh reads
    /// enemy indexes up to 5.
    /// </summary>
    public NGUIExtraIconButton[] enemySlotBtnArr;
    public UISprite[] enemySlotStateSpr = new UISprite[6];
    public UISprite[] selfSlotStateSpr = new UISprite[6];
    /// <summary>
    /// Roots under which each own slot's 3D model is instantiated, indexed by FormationSct.inx.
    /// </summary>
    public Transform[] selfAvatarTrs = new Transform[6];
    public UIScrollView scrollView;
    public NGUIExtraButton closeBtn;
    public NGUIExtraButton helpBtn;
    public UITexture loadingTex;
    /// <summary>
    /// Per own slot colour tweens; setSlotColor sets their target colour and plays them forward for
    /// filled slots and backward for empty ones.
    /// </summary>
    public TweenColor[] tweens = new TweenColor[6];
    /// <summary>
    /// Cloned help-friend buttons in the drag sub-panel; rebuilt from scratch on each friend-list
    /// reply.
    /// </summary>
    private List<NGUIExtraIconButton> friendBtnList;
    private MobPartyConf.Info mobPartyInfo;
    private ChallengeTeamConf.Info teamInfo;
    /// <summary>
    /// Shows or hides the friend sub-panel through showDragStateSubPanel and hideDragStateSubPanel,
    /// wired up in initialize.
    /// </summary>
    private Fenbemex.CondPingPong formationMoveToggle;
    /// <summary>
    /// 保存敌人职业
    /// </summary>
    private List<int> saveEnemyClazz = new List<int>();
    /// <summary>
    /// 保存职业相克
    /// </summary>
    private Dictionary<int, int> restrictionMap = new Dictionary<int, int>();
    /// <summary>
    /// True while a slide of the friend sub-panel is running. Show and hide both return false
    /// without acting until the tween's onComplete clears it.
    /// </summary>
    private bool aniToggle;
    /// <summary>
    /// Screen hidden while this panel is open and shown again in closing.
    /// </summary>
    private GameObject parent;
    /// <summary>
    /// Timer driven by Time.time; advanced every fixedUpdate and used for the 0.5 and 1.5 second
    /// guide waits.
    /// </summary>
    private Timer guideTimer;
    public GameObject guideFingerGO;
    /// <summary>
    /// Start and end points of the guide finger: resetGuideFingerPosition puts the finger at the
    /// first, and moveGuideFinger tweens it to the second.
    /// </summary>
    private Vector3 guideOriginPosVec3;
    private Vector3 guideTargetPosVec3;
    public GameObject guideDisableBoardGO;
    /// <summary>
    /// Event flow for the guide finger animation; updated every fixedUpdate, started by
    /// enterGuideMode and reset by exitGuideMode.
    /// </summary>
    private EventFlow guideAniEf = new EventFlow();
    /// <summary>
    /// When set, added to the smithy panel's hideList when that panel opens.
    /// </summary>
    public GameObject closePanel;

    /// <summary>
    /// Must run before starting, since init reads mobPartyInfo and parent. teamInfo supplies the
    /// chapter and the price for the challenge.
    /// </summary>
    public void setup(ChallengeTeamConf.Info teamInfo, MobPartyConf.Info mobInfo, GameObject parent = null)
    {
        this.parent = parent;
        this.teamInfo = teamInfo;
        this.mobPartyInfo = mobInfo;
    }

    protected override void starting()
    {
        base.starting();
        init();
    }

    /// <summary>
    /// Restores the screen hidden in init. onChallengeTeamResponse clears parent before destroying
    /// the widget, so after a started battle the parent stays hidden.
    /// </summary>
    internal override void closing()
    {
        if (parent != null)
        {
            parent.SetActive(true);
        }
        base.closing();
    }

    /// <summary>
    /// Each fixed tick advances the guide timer and flow and re-checks whether the drag guide
    /// should show. It also hides the loading texture once the Small resource group is fully
    /// loaded; that group holds every avatar model and idle clip loaded here.
    /// </summary>
    internal override void fixedUpdate()
    {
        base.fixedUpdate();
        guideTimer.update();
        guideAniEf.update();
        // Called every tick; enterGuideMode and exitGuideMode each return early when already in
        // the wanted state.
        if (canIntoGuideMode())
        {
            enterGuideMode();
        }
        else
        {
            exitGuideMode();
        }

        if (Util.resMan.getGroupProgress("Small") >= 1)
        {
            loadingTex.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Whenever the panel is enabled again, replays the idle1 clip on the avatar children of every
    /// own and enemy slot. Children without an Animation component are skipped.
    /// </summary>
    private void OnEnable()
    {
        for (int j = 0; j < selfAvatarTrs.Length; j++)
            selfAvatarTrs[j].ChildForEach((c) =>
            {
                if (c.animation != null)
                {
                    c.animation.Play("idle1");
                }
            });
        for (int i = 0; i < enemySlotBtnArr.Length; i++)
        {

            enemySlotBtnArr[i].transform.ChildForEach((c) =>
            {
                if (c.animation != null)
                {
                    c.animation.Play("idle1");
                }
            });
        }
    }

    /// <summary>
    /// Enemy slots are built only when a mob party was given. The parent screen is hidden, then own
    /// slots are built and refresh draws everything.
    /// </summary>
    private void init()
    {
        if (mobPartyInfo != null)
        {
            // Only the first wave's nine hero ids are read, and 0 marks an empty enemy slot;
            // initEnemy uses as many as there are enemy buttons.
            int[] enemyArr = { mobPartyInfo.wave1Slot0HeroId, mobPartyInfo.wave1Slot1HeroId, mobPartyInfo.wave1Slot2HeroId, 
                                mobPartyInfo.wave1Slot3HeroId, mobPartyInfo.wave1Slot4HeroId, mobPartyInfo.wave1Slot5HeroId,
                                mobPartyInfo.wave1Slot6HeroId, mobPartyInfo.wave1Slot7HeroId, mobPartyInfo.wave1Slot8HeroId };
            initEnemy(enemyArr);
        }
        if (parent != null)
        {
            parent.SetActive(false);
        }
        initSelfSlotBtnArr();
    }

    /// <summary>
    /// Fills saveEnemyClazz with one class per enemy button, or -1 for an empty one, so refresh can
    /// compare positions by index. For an occupied slot, it plays the background tween forward and
    /// shows the class icon. It also starts async loads of the model and idle clip into the Small
    /// group; onUIAvatarLoaded then places the model under the button's avatar child.
    /// </summary>
    private void initEnemy(int[] enemyArr)
    {
        // Cleared first so the indexes stay aligned with the enemy buttons if this runs again.
        saveEnemyClazz.Clear();
        for (int i = 0; i < enemySlotBtnArr.Length; i++)
        {
            UITweener spr_background = getChildControl<UITweener>("spr_background", 0, enemySlotBtnArr[i].CachedTr);
            UISprite spr_type = getChildControl<UISprite>("spr_type", 0, enemySlotBtnArr[i].CachedTr);
            if (enemyArr[i] == 0)
            {
                spr_background.Play(false);
                spr_type.cachedGameObject.SetActive(false);
                enemySlotStateSpr[i].gameObject.SetActive(false);
                saveEnemyClazz.Add(-1);
            }
            else
            {
                spr_background.Play(true);
                Transform avatar = getChildControl<Transform>("avatar", 0, enemySlotBtnArr[i].CachedTr);
                enemySlotBtnArr[i].gameObject.SetActive(true);
                avatar.gameObject.SetActive(true);
                MobHeroConf.Info mhInfo = Util.confMan.mobHeroConf.getInfoById(enemyArr[i]);
                MobResourceConf.Info mrInfo = Util.confMan.mobResourceConf.getInfoById(mhInfo.resId);
                spr_type.cachedGameObject.SetActive(true);
                int clazz = Util.confMan.mobHeroConf.getInfoById(enemyArr[i]).clazz;
                spr_type.spriteName = MOLHero.classIconSpriteNames[clazz];
                saveEnemyClazz.Add(clazz);
                Util.resMan.loadResource("prefabs/characters/" + mrInfo.filename, mrInfo.objectName, typeof(MOLMob), 0, onUIAvatarLoaded, avatar, "Small");
                Util.resMan.loadResource("prefabs/animations/" + mrInfo.animFilename, "idle1", typeof(AnimationClip), 0, Util.onUIAvatarAnimationLoaded, avatar, "Small");
            }
        }
    }

    /// <summary>
    /// Rebuilds every own slot record from the player's saved formation, which needs at least as
    /// many entries as selfSlotBtnArr, then redraws. Because all records are replaced, any help
    /// friend on the board is dropped.
    /// </summary>
    private void initSelfSlotBtnArr()
    {
        FightFormationSlot[] slots = Util.gameMan.player.formationSlots;

        for (int i = 0; i < selfSlotBtnArr.Length; i++)
        {
            // A null UnitId marks an empty slot; the record still carries the slot index so it can
            // be filled later.
            if (slots[i].UnitId == null)
            {
                selfSlotBtnArr[i].UserData = new FormationSct(slots[i], i, true);
            }
            else
            {
                FormationSct userData = new FormationSct(slots[i], i, false);
                // The unit is searched in every inventory slot to get its InvCode, which drives
                // the class, icon and model lookups.
                InventoryInfo inv = Util.gameMan.storage.findInventoryFromAllSlots((inv2) => inv2.Id.Compare(slots[i].UnitId));
                userData.unitId = inv.Id;
                userData.invCode = inv.InvCode;
                userData.clazz = Util.confMan.mobHeroConf.getInfoById(inv.InvCode).clazz;
                selfSlotBtnArr[i].UserData = userData;
            }
        }

        this.refresh();
    }

    /// <summary>
    /// Rebuilds the friend list. Old clones are destroyed, entries sharing a RoleName are collapsed
    /// to one, and each remaining friend gets a clone of friendTemplateBtn under the same parent. A
    /// clone's UserData is the raw FightFriendHelpInfo rather than a FormationSct, which is how
    /// onSlotBtnClicked and onSlotBtnDrop tell a friend from a moved slot. Clones are finally
    /// stacked in one column, 110 units apart, starting at y 68.
    /// </summary>
    private void refreshDragStateSubPanel(List<FightFriendHelpInfo> friendList)
    {
        friendBtnList.DestroyAndClear();
        friendList = friendList.Distinct((m) => m.RoleName).ToList();
        for (int i = 0; i < friendList.Count; i++)
        {
            NGUIExtraIconButton friendBtn = Instantiate(friendTemplateBtn) as NGUIExtraIconButton;

            friendBtn.transform.parent = friendTemplateBtn.transform.parent;
            // Clones are named by list position, as the template name followed by 0, 1, 2 and so
            // on.
            friendBtn.transform.name = friendTemplateBtn.name + i;
            friendBtn.transform.localPosition = Vector3.zero;
            friendBtn.transform.localScale = Vector3.one;
            friendBtn.gameObject.SetActive(true);

            friendBtn.UserData = friendList[i];
            friendBtn.textLab.text = string.Format("[ffffff]{0}[-]", friendList[i].RoleName);
            // The first layer always reads Lv.10; the second shows the pet's level.
            friendBtn.txtLayers[0].text = string.Format("[ffffff]Lv.{0}[-]", 10);
            friendBtn.txtLayers[1].text = string.Format("[78e4ff]Lv.{0}[-]", MOLStorage.getPetLevel(friendList[i].PetId));
            // Real friends are shown with 6 wins points and the others with 3.
            friendBtn.txtLayers[2].text = string.Format("[ffffff]{0}:[-] [43ff3e]{1}[-]", Util._("Wins Points"), friendList[i].IsReal ? 6 : 3);


            UISprite spr_type = Util.getChildBone(friendBtn.CachedTr, "spr_type").GetComponent<UISprite>();
            UISprite spr_friend_type = Util.getChildBone(friendBtn.transform, "spr_friend_type").GetComponent<UISprite>();
            spr_friend_type.cachedGameObject.SetActive(friendList[i].IsReal);
            InvBaseConf.Info invInfo = Util.confMan.invBaseConf.getInfoById(friendList[i].PetId);
            int clazz = Util.confMan.mobHeroConf.getInfoById(friendList[i].PetId).clazz;
            spr_type.spriteName = MOLHero.classIconSpriteNames[clazz];
            friendBtn.frameSpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invInfo.quality);
            
            // The atlas object name is the file name without its .unity3d suffix; for example, a
            // file icons_a.unity3d gives the object icons_a.
            Util.resMan.loadResource("prefabs/icons/" + invInfo.iconFileName, invInfo.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(friendBtn.contentSpr, invInfo.iconSpriteName), "Icon");

            friendBtn.clickCallbacks.Add(onSlotBtnClicked);
            friendBtnList.Add(friendBtn);
        }

        friendBtnList.PositionGridVSort(new Vector2(0f, 68f), 0f, -110f, 1);
    }

    /// <summary>
    /// Rebuilds the 3D model under selfAvatarTrs[inx] only when the record is dirty. An empty slot
    /// just loses its children. Otherwise the old children are destroyed and the avatar root is
    /// hidden. The model and idle clip named in the hero's resource config are then loaded
    /// asynchronously into the Small group.
    /// </summary>
    void setSlotAvatar(FormationSct forSct)
    {
        if (forSct == null || !forSct.isDirty)
            return;
        Transform avatar = selfAvatarTrs[forSct.inx];
        if (forSct.isEmptySlot)
        {
            foreach (Transform t in avatar)
            {
                UnityEngine.Object.Destroy(t.gameObject);
            }
            return;
        }

        BetterList<Transform> oldAvatarList = new BetterList<Transform>();
        MobResourceConf.Info mrInfo = null;
        // Children are collected first and detached afterwards because a hierarchy can't be
        // changed while it is being enumerated. Destroy only takes effect at the end of the frame,
        // so detaching removes the old model at once instead of leaving it beside the new one.
        foreach (Transform t in avatar)
        {
            oldAvatarList.Add(t);
            UnityEngine.Object.Destroy(t.gameObject);
        }
        for (int i = 0, imax = oldAvatarList.size; i < imax; ++i)
        {
            oldAvatarList[i].parent = null;
        }
        avatar.gameObject.SetActive(false);
        MobHeroConf.Info mhInfo = Util.confMan.mobHeroConf.getInfoById(forSct.invCode);
        mrInfo = Util.confMan.mobResourceConf.getInfoById(mhInfo.resId);
        Util.resMan.loadResource("prefabs/characters/" + mrInfo.filename, mrInfo.objectName, typeof(MOLMob), 0, onUIAvatarLoaded, avatar, "Small");
        Util.resMan.loadResource("prefabs/animations/" + mrInfo.animFilename, "idle1", typeof(AnimationClip), 0, Util.onUIAvatarAnimationLoaded, avatar, "Small");
        forSct.avatar = avatar;

        // Cleared once the loads are queued; a later swap marks the record again and triggers a
        // new rebuild.
        forSct.isDirty = false;
    }

    /// <summary>
    /// Empty slots get no atlas and no sprite. For a filled slot, the icon atlas is loaded
    /// asynchronously into the Icon group, and Util.onUISpriteLoaded applies it to the button's
    /// content sprite.
    /// </summary>
    void setSlotSpr(FormationSct formationSct)
    {
        if (formationSct == null)
            return;
        if (formationSct.isEmptySlot)
        {
            selfSlotBtnArr[formationSct.inx].contentSpr.atlas = null;
            selfSlotBtnArr[formationSct.inx].contentSpr.spriteName = null;
            return;
        }

        InvBaseConf.Info invInfo = Util.confMan.invBaseConf.getInfoById(formationSct.invCode);
        Util.resMan.loadResource("prefabs/icons/" + invInfo.iconFileName, invInfo.iconFileName.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0, Util.onUISpriteLoaded, new Util.UISpriteLoadedUserData(selfSlotBtnArr[formationSct.inx].contentSpr, invInfo.iconSpriteName), "Icon");
    }

    /// <summary>
    /// Shows the class icon only for filled slots; the record is read without a null check, so it
    /// must be set.
    /// </summary>
    void setSlotTargetType(FormationSct formationSct, Transform btnTfm)
    {
        UISprite spr_type = getChildControl<UISprite>("spr_type", 0, btnTfm);
        spr_type.cachedGameObject.SetActive(!formationSct.isEmptySlot);
        spr_type.spriteName = MOLHero.classIconSpriteNames[formationSct.clazz];
    }

    /// <summary>
    /// Friends tween toward a yellow tint and own units toward a pink one. The tween plays forward
    /// when the slot is filled and backward when it is empty, so emptying a slot fades it back.
    /// </summary>
    void setSlotColor(FormationSct formationSct)
    {
        if (formationSct == null)
            return;
        if (formationSct.isHelpFriend)
        {
            tweens[formationSct.inx].to = new Color(254f / 255f, 236f / 255f, 37f / 255f);
        }
        else
        {
            tweens[formationSct.inx].to = new Color(249f / 255f, 159f / 255f, 165f / 255f);
        }

        if (formationSct.isEmptySlot)
        {
            tweens[formationSct.inx].Play(false);
        }
        else
        {
            tweens[formationSct.inx].Play(true);
        }
    }

    /// <summary>
    /// Redraws every own slot, then the class-advantage markers, reading slots as three columns
    /// with i in front and i + 3 behind. Each column shows at most one own and one enemy marker,
    /// pairing the first filled own slot with the first filled enemy slot. Lookups need class ids 0
    /// to 3. Example, own class 0: restrictionMap[0] is 2, so against enemy class 2 the own marker
    /// shows ui_spr_zhandoukezhi and the enemy ui_spr_zhandoubeike. Against class 1,
    /// restrictionMap[1] is 0, so the names swap; against class 3 both stay hidden.
    /// </summary>
    public void refresh()
    {
        for (int i = 0; i < selfSlotBtnArr.Length; i++)
        {
            FormationSct formationSct = selfSlotBtnArr[i].UserData as FormationSct;
            this.setSlotSpr(formationSct);
            this.setSlotAvatar(formationSct);
            this.setSlotColor(formationSct);
            this.setSlotTargetType(formationSct, selfSlotBtnArr[i].transform);
            // Only the front index runs the marker logic and covers its back partner through i +
            // 3. All four markers of the column are hidden first, so each branch below only turns
            // on what applies.
            if (i <= 2)
            {
                enemySlotStateSpr[i].gameObject.SetActive(false);
                selfSlotStateSpr[i].gameObject.SetActive(false);
                enemySlotStateSpr[i + 3].gameObject.SetActive(false);
                selfSlotStateSpr[i + 3].gameObject.SetActive(false);
                // Front own slot filled: it is matched against the front enemy, or against the
                // back enemy when the front enemy is empty.
                if (!formationSct.isEmptySlot)
                {
                    if (saveEnemyClazz[i] != -1)
                    {
                        //自身职业是敌人的弱点
                        if (saveEnemyClazz[i] == restrictionMap[formationSct.clazz])
                        {
                            selfSlotStateSpr[i].spriteName = "ui_spr_zhandoukezhi";
                            enemySlotStateSpr[i].spriteName = "ui_spr_zhandoubeike";
                            enemySlotStateSpr[i].gameObject.SetActive(true);
                            selfSlotStateSpr[i].gameObject.SetActive(true);
                        }//自身职业是敌人克制职业
                        else if (restrictionMap[saveEnemyClazz[i]] == formationSct.clazz)
                        {
                            selfSlotStateSpr[i].spriteName = "ui_spr_zhandoubeike";
                            enemySlotStateSpr[i].spriteName = "ui_spr_zhandoukezhi";
                            enemySlotStateSpr[i].gameObject.SetActive(true);
                            selfSlotStateSpr[i].gameObject.SetActive(true);
                        }//职业相同，或者非克制关系
                        else
                        {
                            enemySlotStateSpr[i].gameObject.SetActive(false);
                            selfSlotStateSpr[i].gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        enemySlotStateSpr[i].gameObject.SetActive(false);
                        // The front enemy is empty, so the front own unit is compared with the
                        // back enemy, and any marker goes on enemySlotStateSpr[i + 3].
                        if (saveEnemyClazz[i + 3] != -1)
                        {
                            //自身职业是敌人的弱点
                            if (saveEnemyClazz[i + 3] == restrictionMap[formationSct.clazz])
                            {
                                selfSlotStateSpr[i].spriteName = "ui_spr_zhandoukezhi";
                                enemySlotStateSpr[i + 3].spriteName = "ui_spr_zhandoubeike";
                                enemySlotStateSpr[i + 3].gameObject.SetActive(true);
                                selfSlotStateSpr[i].gameObject.SetActive(true);
                            }//自身职业是敌人克制职业
                            else if (restrictionMap[saveEnemyClazz[i + 3]] == formationSct.clazz)
                            {
                                selfSlotStateSpr[i].spriteName = "ui_spr_zhandoubeike";
                                enemySlotStateSpr[i + 3].spriteName = "ui_spr_zhandoukezhi";
                                enemySlotStateSpr[i + 3].gameObject.SetActive(true);
                                selfSlotStateSpr[i].gameObject.SetActive(true);
                            }//职业相同，或者非克制关系
                            else
                            {
                                enemySlotStateSpr[i + 3].gameObject.SetActive(false);
                                selfSlotStateSpr[i].gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            enemySlotStateSpr[i + 3].gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    // Front own slot empty: the back own unit of the same column takes its place,
                    // against the front or back enemy in the same order.
                    selfSlotStateSpr[i].gameObject.SetActive(false);
                    FormationSct fs = selfSlotBtnArr[i + 3].UserData as FormationSct;
                    if (!fs.isEmptySlot)
                    {
                        if (saveEnemyClazz[i] != -1)
                        {
                            //自身职业是敌人的弱点
                            if (saveEnemyClazz[i] == restrictionMap[fs.clazz])
                            {
                                selfSlotStateSpr[i + 3].spriteName = "ui_spr_zhandoukezhi";
                                enemySlotStateSpr[i].spriteName = "ui_spr_zhandoubeike";
                                enemySlotStateSpr[i].gameObject.SetActive(true);
                                selfSlotStateSpr[i + 3].gameObject.SetActive(true);
                            }//自身职业是敌人克制职业
                            else if (restrictionMap[saveEnemyClazz[i]] == fs.clazz)
                            {
                                selfSlotStateSpr[i + 3].spriteName = "ui_spr_zhandoubeike";
                                enemySlotStateSpr[i].spriteName = "ui_spr_zhandoukezhi";
                                enemySlotStateSpr[i].gameObject.SetActive(true);
                                selfSlotStateSpr[i + 3].gameObject.SetActive(true);
                            }//职业相同，或者非克制关系
                            else
                            {
                                enemySlotStateSpr[i].gameObject.SetActive(false);
                                selfSlotStateSpr[i + 3].gameObject.SetActive(false);
                            }
                        }
                        else
                        {
                            enemySlotStateSpr[i].gameObject.SetActive(false);
                            if (saveEnemyClazz[i + 3] != -1)
                            {
                                //自身职业是敌人的弱点
                                if (saveEnemyClazz[i + 3] == restrictionMap[fs.clazz])
                                {
                                    selfSlotStateSpr[i + 3].spriteName = "ui_spr_zhandoukezhi";
                                    enemySlotStateSpr[i + 3].spriteName = "ui_spr_zhandoubeike";
                                    enemySlotStateSpr[i + 3].gameObject.SetActive(true);
                                    selfSlotStateSpr[i + 3].gameObject.SetActive(true);
                                }//自身职业是敌人克制职业
                                else if (restrictionMap[saveEnemyClazz[i + 3]] == fs.clazz)
                                {
                                    selfSlotStateSpr[i + 3].spriteName = "ui_spr_zhandoubeike";
                                    enemySlotStateSpr[i + 3].spriteName = "ui_spr_zhandoukezhi";
                                    enemySlotStateSpr[i + 3].gameObject.SetActive(true);
                                    selfSlotStateSpr[i + 3].gameObject.SetActive(true);
                                }//职业相同，或者非克制关系
                                else
                                {
                                    enemySlotStateSpr[i + 3].gameObject.SetActive(false);
                                    selfSlotStateSpr[i + 3].gameObject.SetActive(false);
                                }
                            }
                            else
                            {
                                enemySlotStateSpr[i + 3].gameObject.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        selfSlotStateSpr[i + 3].gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True only when the last finished guide matches the fixed id, the hero is at least level 6,
    /// and the first own slot holds a filled record. A button without a FormationSct counts as
    /// false.
    /// </summary>
    bool canIntoGuideMode()
    {
        bool canInto = Util.settingMan.finishedGuideId == 700008114 && !(Util.gameMan.hero.level < 6);
        bool slot_0IsEmpty = this.selfSlotBtnArr[0].UserDataTryAs<FormationSct, bool>((m) => { return !m.isEmptySlot; }, () => { return false; });
        return canInto && slot_0IsEmpty;
    }
    /// <summary>
    /// Shows the finger and the blocking board and starts the finger animation once; later calls do
    /// nothing while guideAniEf is running.
    /// </summary>
    void enterGuideMode()
    {
        if (guideAniEf.isStart)
            return;
        guideFingerGO.SetActive(true);
        guideDisableBoardGO.SetActive(true);

        // The finger always starts from this fixed local position.
        guideOriginPosVec3 = new Vector3(-197, -94, 0);

        guideAniEf.start();
    }

    /// <summary>
    /// Hides the guide and resets its event flow. It returns early when the finger is already
    /// hidden, so calling it every tick changes nothing.
    /// </summary>
    void exitGuideMode()
    {
        if (!guideFingerGO.gameObject.activeSelf)
            return;
        guideFingerGO.SetActive(false);
        guideDisableBoardGO.SetActive(false);
        guideAniEf.reset();
    }


    /// <summary>
    /// Opens the smithy panel over this one. Its UI panels are raised to depth 3 and 4 and the
    /// panel is pushed to local z -440 so it draws in front. The backpack panel's depth is set in
    /// onBagPanelSetupOver, once the bag setup has run. Tip-get buttons are turned off, closePanel
    /// is added to hideList, and cachedGo is passed to setup.
    /// </summary>
    void onEquipBtnClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.showWidgetWithLoading("UI/panel_smithy2", "panel_smithy2", w =>
        {
            SmithyPanel2 smithyPanel = w as SmithyPanel2;
            smithyPanel.GetComponentInChildren<UIPanel>().depth = 3;

            smithyPanel.transform.Set().SetLocalPZ(-440);

            smithyPanel.scrollIconSubPanel.scrollView.GetComponent<UIPanel>().depth = 4;
            smithyPanel.bagSubPanel.transform.parent.GetComponent<UIPanel>().depth = 4;
            smithyPanel.equipmentSubPanel.GetComponent<UIPanel>().depth = 4;

            SmithySynthesisSubPanel2 smithySynthesisSubPanel = smithyPanel.synthesisPanel.Instance.GetComponent<SmithySynthesisSubPanel2>();
            smithySynthesisSubPanel.synthesisCategory.scrollView.GetComponent<UIPanel>().depth = 4;
            
            foreach (Transform t in smithyPanel.bagSubPanel.transform)
            {
                if (t.GetComponent<UIPanel>() != null)
                {
                    t.GetComponent<UIPanel>().depth = 4;
                    // Only the first child that has a UIPanel is raised.
                    break;
                }
            }

            smithyPanel.onBagPanelSetupOver = () =>
            {
                smithyPanel.backpackPanel.bagPanel.transform.parent.GetComponent<UIPanel>().depth = 4;
            };
            smithyPanel.equipmentSubPanel.toggleLight(false);
            smithyPanel.scrollIconSubPanel.GetComponent<UIGrid>().repositionNow = true;
            smithyPanel.displayTipGetBtn = false;
            if (closePanel != null)
                smithyPanel.hideList.Add(closePanel);
            smithySynthesisSubPanel.synthesisFormula.displayTipGetBtn = false;
            if (smithySynthesisSubPanel.smithy != null)
            {
                smithySynthesisSubPanel.smithy.displayTipGetBtn = false;
            }

            smithyPanel.setup(0, true, cachedGo);

            smithyPanel.equipmentSubPanel.toggleLight(true);
        });
    }

    /// <summary>
    /// Needs at least one pet in storage, otherwise only a notice is shown. Opens the pet panel on
    /// its formation page. If that panel closes with changes, group skills are reset and all own
    /// slots are rebuilt from the saved formation, which also removes any placed help friend.
    /// </summary>
    void onFormationBtnClicked(NGUIExtraControl sender)
    {
        if (Util.gameMan.storage.getInventories(MOLStorage.SlotType.PET).Count == 0)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("There is no pet in your party"), Color.clear, Color.clear);
            return;
        }
        Util.nguiExtraMan.showWidgetWithLoading("UI/panel_pet2", "panel_pet2", w =>
        {
            PetPanel2 petPanel = w as PetPanel2;
            petPanel.GetComponentInChildren<UIPanel>().depth = 3;

            petPanel.formationPanel.Instance.GetComponent<FormationPanel>().onPanelClose = (isChanged) =>
            {
                if (!isChanged)
                {
                    return;
                }
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Changes occurred, formation has been reset"), Color.clear, Color.clear);

                this.groupSkillTipPanel.resetSkills();
                this.initSelfSlotBtnArr();
            };
            petPanel.setup(2, true);
            petPanel.equipmentSubPanel.toggleLight(false);
        });
    }

    /// <summary>
    /// Only toggles when the friend sub-panel is showing.
    /// </summary>
    void onCloseDragSubPanelBtnClicked(NGUIExtraControl sender)
    {
        if (!dragStateSubPanelGobj.activeInHierarchy)
            return;
        formationMoveToggle.call(true);
    }


    /// <summary>
    /// Sends the team challenge after three checks: the Small group must be fully loaded, and the
    /// fourth token value must cover teamInfo.price, otherwise onNoMorePhysicalPower runs. Also, no
    /// challenge may be in progress. Each filled own slot becomes a FirendHelpFormationSlot with
    /// its owner, slot index, unit and leader flag. The message is sent only when the pre-battle
    /// tip calls onProceed; its other action opens the formation panel.
    /// </summary>
    void onStarWarBtnClicked(NGUIExtraControl sender)
    {
        if (Util.resMan.getGroupProgress("Small") < 1f)
        {
            Util.nguiExtraMan.uiNotice.showNotice(Util._("Please waiting current resource loading finished"), Color.clear, Color.clear);
            return;
        }

        if (Util.gameMan.tokens.values[3] < teamInfo.price)
        {
            Util.gameMan.tokens.onNoMorePhysicalPower();
            return;
        }

        if (Util.gameMan.isDoing(GameMan.DoingThing.CHALLENGE_TEAM))
        {
            return;
        }

        ChallengeTeamRequest challengeTeamRequest = new ChallengeTeamRequest();
        challengeTeamRequest.Chapter = teamInfo.chapterId;
        challengeTeamRequest.MobPartyCode = mobPartyInfo.id;
        challengeTeamRequest.FormationSlots = new List<FirendHelpFormationSlot>();
        string joinBattleFriend = string.Empty;
        // 自己拖动的队员
        for (int i = 0; i < selfSlotBtnArr.Length; i++)
        {
            FormationSct fSct = selfSlotBtnArr[i].UserData as FormationSct;
            if (fSct.isEmptySlot)
                continue;
            if (fSct.isHelpFriend &&
                !fSct.isReal)
            {
                // Only a friend that is not real is stored as the recommended friend. Clicks and
                // drops keep at most one help friend on the board, so this holds that friend's
                // name or stays empty.
                joinBattleFriend = fSct.friendName;
            }
            FirendHelpFormationSlot friendHelpFormationSlot = new FirendHelpFormationSlot();
            friendHelpFormationSlot.PlayerId = fSct.playerId;
            friendHelpFormationSlot.SlotIndex = fSct.slot;
            friendHelpFormationSlot.UnitId = fSct.unitId;
            friendHelpFormationSlot.IsLeader = fSct.isLeader;
            challengeTeamRequest.FormationSlots.Add(friendHelpFormationSlot);
        }

        Action onProceed = () =>
        {
            Util.gameMan.msgMan.send((byte)challengeTeamRequest.MajorId, (int)challengeTeamRequest.MinorId, challengeTeamRequest, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamRequest>());
            Util.gameMan.friend.friendRecommended = joinBattleFriend;
            // Marks the challenge as in progress, which the isDoing check above uses to block a
            // second send.
            Util.gameMan.setDoing(GameMan.DoingThing.CHALLENGE_TEAM, 5);
        };

        MOLPlayer.battleBeforeTipFormationDialogue(onProceed, () => { onFormationBtnClicked(null); });
    }

    /// <summary>
    /// Opens the friend sub-panel and scrolls its list back to the start.
    /// </summary>
    void onInviteFriendBtnClicked(NGUIExtraControl sender)
    {
        formationMoveToggle.call(true);

        scrollView.ResetPosition();
    }

    void onBtnCloseClicked(NGUIExtraControl sender)
    {
        Util.nguiExtraMan.destroyWidget(this);
    }

    void onHelpBtnClicked(NGUIExtraControl sender)
    {
        // Opens the help panel and moves it to local z -650 so it draws in front.
        NGUIExtraWidget helpPanel = Util.nguiExtraMan.showWidget("UI/panel_help", "panel_help");
        helpPanel.transform.Set().SetLocalPZ(-650);
    }

    /// <summary>
    /// Starts a cursor drag from a friend or own slot button the first time it moves; while the
    /// cursor already carries data, further drag events are ignored. The carried UserData is either
    /// a FightFriendHelpInfo or a FormationSct. onSlotBtnEmptyDrop handles releases that land on no
    /// slot.
    /// </summary>
    void onFriendIconBtnDragged(NGUIExtraControl sender, Vector2 delta)
    {
        NGUIExtraIconButton btn = sender as NGUIExtraIconButton;
        if (btn != null)
        {
            if (Util.nguiExtraMan.uiTooltip.cursor.UserData == null)
            {
                closeDragSubPanelBtn.CachedGo.SetActive(true);
                Util.nguiExtraMan.uiTooltip.cursor.setup(btn.contentSpr.atlas, btn.contentSpr.spriteName, btn.UserData, true, onSlotBtnEmptyDrop);
            }
        }
    }

    /// <summary>
    /// Handles a drag released outside the slots. A help friend dragged from its slot is removed,
    /// leaving an empty record with the same inx and slot. An own unit stays, and a notice says
    /// units can only be moved. Data that isn't a FormationSct, such as an entry dragged from the
    /// friend list, is simply discarded.
    /// </summary>
    void onSlotBtnEmptyDrop(object userData)
    {
        FormationSct fdf = Util.nguiExtraMan.uiTooltip.cursor.UserData as FormationSct;
        Util.nguiExtraMan.uiTooltip.cursor.clear();

        closeDragSubPanelBtn.CachedGo.SetActive(true);
        if (fdf != null)
        {
            if (fdf.isHelpFriend)
            {
                FormationSct fs = selfSlotBtnArr[fdf.inx].UserData as FormationSct;
                fs.unitId = null;
                fs.playerId = null;
                fs.isHelpFriend = false;
                fs.isEmptySlot = true;
                fs.friendName = string.Empty;
                fs.isDirty = true;
                selfSlotBtnArr[fdf.inx].UserData = fs;
            }
            else
            {
                Util.nguiExtraMan.uiNotice.showNotice(Util._("Can only adjust the station, not drop!"), Color.clear, Color.clear);
            }
            refresh();
        }
    }

    /// <summary>
    /// Click on a friend in the list. The friend replaces an existing help friend in place, or else
    /// fills the first empty own slot; with neither, nothing is placed. The sub-panel is toggled
    /// and the board redrawn in every case.
    /// </summary>
    void onSlotBtnClicked(NGUIExtraControl sender)
    {
        FightFriendHelpInfo info = sender.UserData as FightFriendHelpInfo;

        bool hasFriend = false;
        NGUIExtraIconButton friendHeroBtn = selfSlotBtnArr.FirstOrDefault(m => m.UserDataTryAs<FormationSct, bool>((c) => { return c.isHelpFriend; }, () => { return false; }));

        if (friendHeroBtn != null)
        {
            FormationSct fSct = friendHeroBtn.UserData as FormationSct;
            FormationSct fSct2 = new FormationSct(info, fSct.inx, false);
            fSct2.slot = fSct.slot;
            friendHeroBtn.UserData = fSct2;
            hasFriend = true;
        }

        if (!hasFriend)
        {
            NGUIExtraIconButton emptySBtn = selfSlotBtnArr.FirstOrDefault(m => m.UserDataTryAs<FormationSct, bool>((c) => { return c.isEmptySlot; }, () => { return false; }));
            if (emptySBtn != null)
            {
                FormationSct dropSlotFormationSct = emptySBtn.UserData as FormationSct;
                FormationSct fSct = new FormationSct(info, dropSlotFormationSct.inx, false);
                fSct.slot = dropSlotFormationSct.slot;
                selfSlotBtnArr[fSct.inx].UserData = fSct;
            }
        }

        formationMoveToggle.call(true);
        refresh();
    }

    /// <summary>
    /// Handles a drop on an own slot. A friend from the list becomes a new record at the target's
    /// position, and a dragged FormationSct is used as is. A help-friend record takes the place of
    /// any friend already on the board and is then swapped into the target. Without one, it goes
    /// into the target if empty or the first empty slot, with a notice when none is left. An own
    /// unit is swapped with whatever the target holds.
    /// </summary>
    void onSlotBtnDrop(NGUIExtraControl sender, GameObject gameObj)
    {
        NGUIExtraIconButton onSlotBtn = sender as NGUIExtraIconButton;

        // The cursor's data is read before clear() empties it.
        System.Object onDropUserData = Util.nguiExtraMan.uiTooltip.cursor == null ? null : Util.nguiExtraMan.uiTooltip.cursor.UserData;
        Util.nguiExtraMan.uiTooltip.cursor.clear();
        closeDragSubPanelBtn.CachedGo.SetActive(true);

        if (onDropUserData == null)
            return;
        if (onSlotBtn == null)
            return;

        FormationSct onSlotFormationSct = onSlotBtn.UserData as FormationSct;

        FormationSct newFormationSct = null;

        if (onDropUserData is FightFriendHelpInfo)
        {
            FightFriendHelpInfo friendDragForSct = onDropUserData as FightFriendHelpInfo;

            FormationSct dropSlotFormationSct = onDropUserData as FormationSct;

            FormationSct onSlotWFSct = onSlotBtn.UserData as FormationSct;

            if (dropSlotFormationSct != null && onSlotWFSct != null && dropSlotFormationSct.isEmptySlot && onSlotWFSct.isEmptySlot)
                return;
            if (dragStateSubPanelGobj.activeInHierarchy)
            {
                formationMoveToggle.call(true);
            }
            newFormationSct = new FormationSct(friendDragForSct, onSlotFormationSct.inx, false);
            newFormationSct.slot = onSlotFormationSct.slot;

            for (int i = 0; i < selfSlotBtnArr.Length; i++)
            {
                if (selfSlotBtnArr[i] == onSlotBtn)
                {
                    FormationSct fSct = selfSlotBtnArr[i].UserData as FormationSct;
                    newFormationSct.slot = fSct.slot;
                    newFormationSct.inx = fSct.inx;
                    break;
                }
            }
        }
        else
        {
            newFormationSct = onDropUserData as FormationSct;
        }

        // Example with a friend on button 1 and a drop on button 4. setBtnUserData puts the new
        // friend on button 1 with inx 1, then swapBtn moves it to button 4 and moves button 4's
        // record to button 1, so the board never holds two friends.
        if (newFormationSct.isHelpFriend)
        {
            NGUIExtraIconButton friendHeroBtn = selfSlotBtnArr.FirstOrDefault(m => m.UserDataTryAs<FormationSct, bool>((c) => { return c.isHelpFriend; }, () => { return false; }));
            if (friendHeroBtn != null)
            {
                FormationSct.setBtnUserData(friendHeroBtn, newFormationSct);

                FormationSct.swapBtn(friendHeroBtn, selfSlotBtnArr[onSlotFormationSct.inx]);
            }
            else
            {
                NGUIExtraIconButton emptyBtn = onSlotFormationSct.isEmptySlot ? (NGUIExtraIconButton)onSlotBtn : null;

                emptyBtn = emptyBtn == null ? selfSlotBtnArr.FirstOrDefault(m => m.UserDataTryAs<FormationSct, bool>((c) => { return c.isEmptySlot; }, () => { return false; })) : emptyBtn;

                if (emptyBtn != null)
                {
                    FormationSct.setBtnUserData(emptyBtn, newFormationSct);
                }
                else
                {
                    Util.nguiExtraMan.uiNotice.showNotice(Util._("Can not have more pet in formation"), Color.clear, Color.clear);
                }
            }
        }
        else
        {
            // The source button is found through the dragged record's inx, which still matches its
            // button until this swap.
            FormationSct.swapBtn(selfSlotBtnArr[newFormationSct.inx], selfSlotBtnArr[onSlotFormationSct.inx]);
        }
        // Completes a guide step when the receiving control is named self_slot_2 and gameObj is
        // named self_slot_0.
        if (sender.name == "self_slot_2" && gameObj.name == "self_slot_0")
        {
            Util.gameMan.guide.completePlayerGuide(MOLGuide.CompletionType.UI_CLICK, 0, 0, sender.name, "N/A");
        }
        refresh();
    }

    /// <summary>
    /// Asset-load callback for avatar models that acts only once progress reaches 1. The model is
    /// created as a MOLMob under the Transform passed as userData and reset to that parent's
    /// origin. It is put on the NGUI layer and its collider is turned off. A null asset at full
    /// progress is logged as an error.
    /// </summary>
    void onUIAvatarLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, Type type, int version, System.Object userData, string resGroup, float progress, string error)
    {
        if (progress >= 1f)
        {
            if (asset != null)
            {
                // This local parent is the slot's avatar root, not the parent field.
                Transform parent = userData as Transform;
                if (parent != null && parent)
                {
                    MOLMob mob = GameObject.Instantiate(asset) as MOLMob;
                    mob.name = objectName;

                    Transform t = mob.transform;
                    t.parent = parent;
                    t.localPosition = Vector3.zero;
                    t.localRotation = Quaternion.identity;
                    t.localScale = Vector3.one;
                    Util.setLayer(t, Util.NGUI_LAYER);
                    if (t.collider != null)
                    {
                        t.collider.enabled = false;
                    }
                }
            }
            else
            {
                Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
            }
        }
    }

    /// <summary>
    /// Creates the timer, friend button list, class table and slide toggle. It then registers both
    /// server callbacks before sending FightGetFriendHelpRequest, so a reply can be handled.
    /// refresh depends on the restrictionMap entries filled here.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();
        guideTimer = new Timer(0, () => Time.time);
        friendBtnList = new List<NGUIExtraIconButton>();
        // The class each class beats, as the fight's name panels mark it.
        restrictionMap[0] = 2;
        restrictionMap[1] = 0;
        restrictionMap[2] = 3;
        restrictionMap[3] = 1;
        formationMoveToggle = new Fenbemex.CondPingPong();
        formationMoveToggle.onPing = showDragStateSubPanel;
        formationMoveToggle.onPong = hideDragStateSubPanel;
        registerNetworkMessage();
        FightGetFriendHelpRequest fightGetFriendHelpRequest = new FightGetFriendHelpRequest();
        Util.gameMan.msgMan.send((byte)fightGetFriendHelpRequest.MajorId, (int)fightGetFriendHelpRequest.MinorId, fightGetFriendHelpRequest, ThriftSerializerPool.getInstance().getSerializer<FightGetFriendHelpRequest>());
    }

    /// <summary>
    /// Removes the callbacks registered in initialize before the base teardown.
    /// </summary>
    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_TEAM_RES, this.onChallengeTeamResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamResponse>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_GET_FRIEND_HELP_RES, this.onFightGetFriendHelpResponse, ThriftSerializerPool.getInstance().getSerializer<FightGetFriendHelpResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Skips cleanup when the game manager or its message manager is already gone.
        if (Util.gameMan == null || Util.gameMan.msgMan == null)
        {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_TEAM_RES, this.onChallengeTeamResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamResponse>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_GET_FRIEND_HELP_RES, this.onFightGetFriendHelpResponse, ThriftSerializerPool.getInstance().getSerializer<FightGetFriendHelpResponse>().deserialize, true);
    }

    /// <summary>
    /// On an OK result the battle is starting, so parent is cleared before the widget is destroyed
    /// and closing does not show it again. Other error codes leave the panel open. The handler
    /// always returns true.
    /// </summary>
    bool onChallengeTeamResponse(byte majorId, int minorId, System.Object msg)
    {
        ChallengeTeamResponse response = msg as ChallengeTeamResponse;

        if (response != null)
        {
            if (response.ErrorCode == ChallengeTeamErrorCode.OK)
            {
                parent = null;
                Util.nguiExtraMan.destroyWidget(this);
            }
        }
        else
        {
            Debug.LogError("Receive an interrupted ChallengeTeamResponse message.");
        }

        return true;
    }

    /// <summary>
    /// On OK, fills the friend list and the hint text, or shows the no-friends text when Friends is
    /// null. Other error codes change nothing.
    /// </summary>
    bool onFightGetFriendHelpResponse(byte majorId, int minorId, System.Object msg)
    {
        FightGetFriendHelpResponse response = msg as FightGetFriendHelpResponse;
        if (response.ErrorCode == FightGetFriendHelpErrorCode.OK)
        {
            if (response.Friends != null)
            {
                bottomDescLab.text = Util._("Click or drag the target join battle");
                refreshDragStateSubPanel(response.Friends);
            }
            else
            {
                bottomDescLab.text = Util._("Do not choose friends");
            }
        }

        return true;
    }

    static float getCurrentTime()
    {
        return Time.time;
    }
    void resetGuideFingerPosition()
    {
        guideFingerGO.transform.localPosition = guideOriginPosVec3;
    }
    /// <summary>
    /// Starts a 0.5 second wait on guideTimer; isShortGuideDelayTriggered reports when it has
    /// passed.
    /// </summary>
    void startShortGuideDelay()
    {
        guideTimer.resetAndStart(0.5f, null);
    }
    bool isShortGuideDelayTriggered()
    {
        return guideTimer.isTriggered;
    }
    /// <summary>
    /// Tweens the finger to guideTargetPosVec3 over 0.5 seconds with sine easing.
    /// </summary>
    void moveGuideFinger()
    {
        GoHelper.to(this, guideFingerGO.transform, .5f, new GoTweenConfig().localPosition(guideTargetPosVec3).setEaseType(GoEaseType.SineInOut));
    }
    /// <summary>
    /// Starts a 1.5 second wait on the same timer that the short wait uses.
    /// </summary>
    void startLongGuideDelay()
    {
        guideTimer.resetAndStart(1.5f, null);
    }
    bool isLongGuideDelayTriggered()
    {
        return guideTimer.isTriggered;
    }
    void restartGuideAnimation()
    {
        guideAniEf.resetAndStart();
    }

    /// <summary>
    /// Slides the slot group to x 0 over 0.5 seconds and the friend panel to x -474 over 0.4
    /// seconds. It disables the start, invite and help buttons. After 0.2 seconds it invalidates
    /// the scroll view's panel so the list is redrawn in its new place. Returns false and does
    /// nothing while a slide is still running.
    /// </summary>
    bool showDragStateSubPanel()
    {
        if (aniToggle)
            return false;
        aniToggle = true;
        closeDragSubPanelBtn.CachedGo.SetActive(true);
        dragStateSubPanelGobj.SetActive(true);
        starWarBtn.Enable = false;
        inviteFriendBtn.Enable = false;
        helpBtn.Enable = false;
        GoHelper.to(this, slotGroupGobj.transform, .5f, new GoTweenConfig().localPosition(new Vector3(0, 0, 0)).setEaseType(GoEaseType.SineInOut));
        GoHelper.to(this, dragStateSubPanelGobj.transform, .4f, new GoTweenConfig().localPosition(new Vector3(-474, 0, 0)).setEaseType(GoEaseType.QuintOut).onComplete(c =>
         {
             aniToggle = false;
         }));

        this.DelayInvoke(new Action(() =>
        {
            this.scrollView.GetComponent<UIPanel>().Invalidate(true);
        }), .2f);
        return true;
    }
    /// <summary>
    /// Reverses showDragStateSubPanel: the slot group goes back to x 88 and the friend panel to x
    /// -81. The panel is deactivated only when its 0.6 second tween finishes, so it stays visible
    /// while it slides out.
    /// </summary>
    bool hideDragStateSubPanel()
    {
        if (aniToggle)
            return false;
        aniToggle = true;
        closeDragSubPanelBtn.CachedGo.SetActive(false);
        starWarBtn.Enable = true;
        inviteFriendBtn.Enable = true;
        helpBtn.Enable = true;
        aniToggle = true;
        GoHelper.to(this, slotGroupGobj.transform, .5f, new GoTweenConfig().localPosition(new Vector3(88, 0, 0)).setEaseType(GoEaseType.CubicOut));
        GoHelper.to(this, dragStateSubPanelGobj.transform, .6f, new GoTweenConfig().localPosition(new Vector3(-81, 0, 0)).setEaseType(GoEaseType.QuintOut).onComplete(c =>
        {
            dragStateSubPanelGobj.SetActive(false);
            aniToggle = false;
        }));
        return true;
    }

    static FightGetFriendHelpResponse createFightGetFriendHelpResponse()
    {
        return new FightGetFriendHelpResponse();
    }

    /// <summary>
    /// Builds six entries for the group skill tips. An entry gets invCode -1 when its record is
    /// missing, empty or a help friend, so only the player's own units count; other entries also
    /// carry their avatar root.
    /// </summary>
    GroupSkillTipSubPanel.FormationSlot[] getFormationSlots()
    {
        GroupSkillTipSubPanel.FormationSlot[] fsotArr = new GroupSkillTipSubPanel.FormationSlot[6];
        for (int i = 0; i < fsotArr.Length; i++)
        {
            FormationSct fSct = selfSlotBtnArr[i].UserData as FormationSct;
            if (fSct == null)
            {
                fsotArr[i].invCode = -1;
            }
            else
            {
                fsotArr[i].invCode = fSct.isHelpFriend || fSct.isEmptySlot ? -1 : fSct.invCode;
                fsotArr[i].avatar = fSct.avatar;
            }
        }
        return fsotArr;
    }
}
