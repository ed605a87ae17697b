/*
 * Base behaviour for a clickable city NPC. When the model and animation downloads finish,
 * loadResources parents the cloned MOLMob under this object, moves its CharacterController onto
 * this object and builds a name panel. The panel's icon and background show the lock state from
 * isUnlocked, and they are refreshed whenever a hero-info notice or quest-reward response arrives.
 * Subclasses supply the label, click action, lock check and chat-bubble text by overriding
 * getName, onClicked, isUnlocked and updateDialogue. The model download must complete before the
 * animation download, because the latter adds clips to mob and then assembles the NPC.
 */
using UnityEngine;
using System.Collections.Generic;

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;

//////////////////////////////////////////////////
// NPC - Base
//////////////////////////////////////////////////
public partial class NPCBase : MonoBehaviour {
    //--------------------------------------------------
    // 来自Inspector面板的变量
    //--------------------------------------------------
	
    //--------------------------------------------------
    // 常量定义
    //--------------------------------------------------

    //--------------------------------------------------
    // 私有变量
    //--------------------------------------------------
    protected Transform cachedTr;
    protected Transform nameTr;
    protected MobResourceConf.Info mobResInfo;
    protected MOLMob mob;
	protected NamePanel namePanel;
    /// <summary>
    /// Keyed by the NPC GameObject name, each key gives the icon shown when unlocked, and some keys
    /// share one, e.g. summoner and arena_no1 both use icon1. Lookups index it directly, so an NPC
    /// whose name is not a key cannot build its panel.
    /// </summary>
    protected static readonly Dictionary<string, string> npcIconSpriteNames = new Dictionary<string, string>() {
        { "arena_no1", "ui_spr_mingchengpan_anniuicon1" },
        { "challenge_ambassador", "ui_spr_mingchengpan_anniuicon2" },
        { "wanted", "ui_spr_mingchengpan_anniuicon3" },
        { "ruin", "ui_spr_mingchengpan_anniuicon4" },
        { "single_arena", "ui_spr_mingchengpan_anniuicon5" },
        { "summoner_new", "ui_spr_mingchengpan_anniuicon6" },
        { "honour_achievement_award", "ui_spr_mingchengpan_anniuicon7" },
        { "summoner", "ui_spr_mingchengpan_anniuicon1" },
        { "daily_signup", "ui_spr_mingchengpan_anniuicon6" }
    };
    #region properties
    /// <summary>
    /// Caches transform on first read; mob.setup is handed this cached value.
    /// </summary>
    public Transform CachedTr {
        get {
            if (cachedTr == null) {
                cachedTr = transform;
            }
            return cachedTr;
        }
    }
    #endregion

    //--------------------------------------------------
    // 公共方法
    //--------------------------------------------------
    #region methods
    public virtual string getName() {
        return Util._("UNKNOWN NPC");
    }
	
	public virtual void onClicked() {}
	
    /// <summary>
    /// Shows the NPC's own icon with background mingchengdi1 when unlocked, and the lock sprite
    /// with mingchengdi2 otherwise. It does nothing until the panel, its icon sprite and that
    /// sprite's atlas exist, so the network handlers may fire before loadResources without effect.
    /// </summary>
    internal void unLockDetection() {
        if (namePanel != null && namePanel.iconSpr != null && namePanel.iconSpr.atlas != null) {
            if (isUnlocked()) {
                namePanel.iconSpr.spriteName = npcIconSpriteNames[name];
                // The panel prefab must contain a child named spr_name_background that carries a
                // UISprite.
                Transform tr = Util.getChildBone(namePanel.CachedTr, "spr_name_background");
                tr.GetComponent<UISprite>().spriteName = "ui_sprslice_mingchengdi1";
            } else {
                namePanel.iconSpr.spriteName = "ui_spr_suo";
                Transform tr = Util.getChildBone(namePanel.CachedTr, "spr_name_background");
                tr.GetComponent<UISprite>().spriteName = "ui_sprslice_mingchengdi2";
            }
        }
    }
    #endregion
    
    //--------------------------------------------------
    // Unity回调方法
    //--------------------------------------------------
    #region Unity modular callback
    protected virtual void Awake() {
        // Handlers are added here and removed only in OnDestroy, so they stay live while the
        // component is disabled.
        registerNetworkMessage();
    }
    protected virtual void OnEnable() {
        // mob stays null until a model is cloned, and idle1 may be missing, so both are tested
        // before idle is replayed on re-enable.
        if (mob != null && mob.animation.GetClip("idle1") != null) {
            mob.animation.Play("idle1");
        }
        if (namePanel != null) {
            namePanel.CachedGo.SetActive(true);
        }
    }
    protected virtual void OnDisable() {
        if (namePanel != null) {
            namePanel.CachedGo.SetActive(false);
        }
    }
    protected virtual void OnDestroy() {
        unregisterNetworkMessage();
        // The panel is destroyed together with the NPC; the GameObject test uses Unity's
        // overloaded null check.
        if (namePanel != null && namePanel.CachedGo) {
            Destroy(namePanel.CachedGo);
        }
    }
    #endregion
    
    //--------------------------------------------------
    // 私有方法
    //--------------------------------------------------
    #region privates
    protected void loadResources() {
        //替换CharacterController组件
        CharacterController controller=mob.GetComponent<CharacterController>();
    	// The model's controller settings are copied onto this object's controller, which is
    	// created if absent, and the model's own controller is then destroyed, leaving the single
    	// controller that mob.setup is given.
    	CharacterController characterController = gameObject.GetComponent<CharacterController>();
        if (characterController == null) {
    	    //gameObject上还没有CharacterController组件
    	    characterController = (CharacterController)gameObject.AddComponent<CharacterController>();
        }
        characterController.center = controller.center;
        characterController.height = controller.height;
        characterController.radius = controller.radius;
        characterController.slopeLimit = controller.slopeLimit;
        characterController.stepOffset = controller.stepOffset;
        Destroy(controller);

        //将实例缩放调整好，挂到当前角色身上
        mob.setup(CachedTr, characterController);
        // The model sits at this object's origin with identity rotation and unit scale.
        mob.CachedTr.parent = transform;
        mob.CachedTr.localPosition = Vector3.zero;
        mob.CachedTr.localRotation = Quaternion.identity;
        mob.transform.localScale = Vector3.one;

        // Speeds are fixed for every NPC, and idle1 must be among the clips added before this
        // runs.
        mob.speed = 10.0f;
        mob.rotationSpeed = 20.0f;
        mob.CachedGo.SetActive(true);
        mob.animation.Play("idle1");
		
		//获取名字挂接点
        nameTr = Util.getChildBone(mob.CachedTr, "name");
        // Without a name bone no panel is created, so dialogue and lock display are skipped and
        // unLockDetection stays a no-op.
        if (nameTr != null) {
            //添加名字面板
			namePanel = Util.gameMan.nameboardPanel.createNamePanel(nameTr, new Vector2(0, -48.0f), "panel_name_" + mobResInfo.id, (name == "arena_no1") ? "UI/panel_name_arena_no1" : "UI/panel_name_npc");
            // The panel created above sits 48 units below the bone, and arena_no1 gets its own
            // prefab. The icon is set before updateDialogue and unLockDetection, so the lock check
            // can replace it with the lock sprite.
            namePanel.setName(getName());
            namePanel.showBar(false);
            namePanel.iconSpr.spriteName = npcIconSpriteNames[name];
            updateDialogue();
            unLockDetection();
        }
        else {
            Debug.LogError("Can't find \"name\" bone on the \"" + name + "\".");
        }
    }

    protected virtual void updateDialogue() {
        return;
    }

    protected virtual bool isUnlocked() {
        return true;
    }

    /// <summary>
    /// Acts only on the final progress report and only while the main city exists. A previous model
    /// is destroyed, and the clone stays inactive until loadResources shows it.
    /// </summary>
    protected void onModelDownloaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error) {
        if (progress >= 1.0f) {
            if (asset != null) {
                if (Util.sceneMan.hasScene(SceneMan.SceneType.MainCity)) {
                    //先删除已存在的
                    if (mob != null && mob.CachedGo) {
                        Destroy(mob.CachedGo);
                    }
                    //Instantiate
                    mob = Instantiate(asset, Vector3.zero, Quaternion.identity) as MOLMob;
                    if (mob != null) {
                        mob.name = objectName;
                        mob.CachedGo.SetActive(false);
                    }
                    else {
                        Debug.LogError("Clone MOLMob failed.");
                    }
                }
            }
            else {
                Debug.LogError("The asset \"" + objectName + "\" from \"" + url + "\" is null.");
            }
        }
    }

    /// <summary>
    /// On completion, when the main asset is an AnimationClip and the main city is present, every
    /// clip in the bundle is added to mob under its own name before loadResources assembles the
    /// NPC. mob must already hold the cloned model at that point.
    /// </summary>
    protected void onAnimationDownloaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error) {
        if (progress >= 1.0f) {
            //动画加载完后，跟着加载实例
            AnimationClip ac = asset as AnimationClip;
            if (ac != null) {
                if (Util.sceneMan.hasScene(SceneMan.SceneType.MainCity)) {
                    Object[] objs = assetBundle.LoadAll();
                    for (int i = 0; i < objs.Length; i++) {
                        AnimationClip subAC = objs[i] as AnimationClip;
                        if (subAC != null) {
                            mob.animation.AddClip(subAC, subAC.name);
                        }
                    }
                    loadResources();
                }
            }
            else {
                Debug.LogError("The asset \"" + objectName + "\" from \"" + url + "\" is null.");
            }
        }
    }

    protected virtual void registerNetworkMessage() {
        // Both messages only trigger unLockDetection, and each registration carries its payload
        // deserializer.
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize);
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_GET_REWARD_RES, this.onQuestGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<QuestGetRewardResponse>().deserialize);
    }

    protected virtual void unregisterNetworkMessage() {
        // If the game manager or its message manager is null, nothing is removed.
        if (Util.gameMan == null || Util.gameMan.msgMan == null) {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.HERO_INFO_NTF, this.onHeroInfoNotify, ThriftSerializerPool.getInstance().getSerializer<HeroInfoNotify>().deserialize, true);
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_GET_REWARD_RES, this.onQuestGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<QuestGetRewardResponse>().deserialize, true);
    }

    /// <summary>
    /// Returns true even when the payload is not a HeroInfoNotify.
    /// </summary>
    bool onHeroInfoNotify(byte majorId, int minorId, object msg) {
        HeroInfoNotify info = msg as HeroInfoNotify;
        if (info != null) {
            unLockDetection();
        }
        else {
            Debug.LogError("Receive an interrupted HeroInfoNotify message.");
        }
        return true;
    }

    bool onQuestGetRewardResponse(byte majorId, int minorId, object msg) {
        QuestGetRewardResponse res = msg as QuestGetRewardResponse;
        // A payload of the wrong type returns false and leaves the icon unchanged.
        if (res == null) {
            return false;
        }
        unLockDetection();
        return true;
    }
    #endregion
}
