/*
 * Loads a hero's body prefab and its animation bundle asynchronously through the resource manager,
 * then wires the resulting MOLMob into the movable base, pathfinding modifiers, a floating name
 * panel and a PlayMaker state machine. setup and refreshAvatar start loadAvatar. onBodyDownloaded
 * instantiates the mob inactive, and onAnimationDownloaded adds its clips and calls loadResources,
 * which activates the mob, enables the FSM and raises its isResourceLoaded flag. Both callbacks
 * compare the request's body id with the current bodyResInfo, so results of a superseded request
 * are dropped. Unity lifecycle messages are forwarded to protected virtual hooks for subclasses.
 */
using System;
using UnityEngine;
using MoeOfLegends;

using Schema=Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public class SceneHero : SceneMovable
{
    protected PlayMakerObject playMakerObj;
    /// <summary>
    /// Body resource currently wanted; the download callbacks accept a result only when its id
    /// matches this one.
    /// </summary>
    protected MobResourceConf.Info bodyResInfo;

    protected Transform nameTr;
    protected NamePanel namePanel;
    
    #region Properties
    public virtual bool IsSelf { get { return false; } }
    #endregion

    public virtual string getName() {
        return "UNKNOWN";
    }

    #region Public methods
    /// <summary>
    /// The FSM holder is switched off before loading starts; loadResources enables the FSM
    /// component once both downloads are in.
    /// </summary>
    public virtual void setup(PlayMakerObject playMakerObj, MobResourceConf.Info bodyResInfo) {
        this.playMakerObj = playMakerObj;
        this.playMakerObj.enabled = false;
        this.bodyResInfo = bodyResInfo;

        loadAvatar();
    }

    /// <summary>
    /// Does nothing when the id is unchanged. Otherwise the old mob and name panel are destroyed
    /// and the FSM is switched off until the new avatar's loadResources turns it back on.
    /// </summary>
    public virtual void refreshAvatar(MobResourceConf.Info bodyResInfo) {
        if (this.bodyResInfo.id != bodyResInfo.id) {
            this.bodyResInfo = bodyResInfo;
            if (mob != null && mob.gameObject) {
                UnityEngine.Object.Destroy(mob.gameObject);
            }
            mob = null;
            if (namePanel != null && namePanel.gameObject) {
                UnityEngine.Object.Destroy(namePanel.gameObject);
            }
            playMakerObj.PlayMakerFSM.enabled = false;
            loadAvatar();
        }
    }

    /// <summary>
    /// Freezing stops the mob and forces idle1, halting any other playing clip. Unfreezing
    /// re-enables the FSM and sets isResourceLoaded from whether a mob exists, so the FSM learns
    /// whether the avatar has finished loading.
    /// </summary>
    public virtual void freeze(bool isFreeze = true) {
        if (isFreeze && mob != null) {
            mob.stop();
            mob.animation.Play("idle1", PlayMode.StopAll);
        }
        playMakerObj.PlayMakerFSM.enabled = !isFreeze;
        if (!isFreeze) {
            playMakerObj.PlayMakerFSM.Fsm.GetFsmBool("isResourceLoaded").Value = mob != null;
        }
    }

    /// <summary>
    /// The mob and name panel are destroyed separately before this object.
    /// </summary>
    public virtual void destroy() {
        if (mob != null && mob.gameObject) {
            UnityEngine.Object.Destroy(mob.gameObject);
        }
        if (namePanel != null && namePanel.gameObject) {
            UnityEngine.Object.Destroy(namePanel.gameObject);
        }
        UnityEngine.Object.Destroy(gameObject);
    }
    #endregion

    #region Protected methods
    /// <summary>
    /// Runs once both downloads have arrived. The mob is handed to the movable base with speed 50
    /// and rotation speed 10, then activated.
    /// </summary>
    protected virtual void loadResources() {
        base.setup(mob, 50, 10);
        mob.nextWaypointDistance = 20;
        mob.slowdownDistance = 15;
        mob.forwardLook = 10;
        mob.CachedGo.SetActive(true);

        mob.animation.Play("idle1");
        // OnDestroy removes this subscription.
        mob.onStopE += onReachTarget;

        // Without a Seeker the pathfinding modifiers are skipped and only an error is logged.
        if (mob.seeker != null) {
            mob.seeker.startEndModifier.exactEndPoint = Pathfinding.StartEndModifier.Exactness.Interpolate;
            mob.gameObject.AddComponent<Pathfinding.FunnelModifier>();
            var simpSmooth = mob.gameObject.AddComponent<Pathfinding.SimpleSmoothModifier>();
            simpSmooth.smoothType = Pathfinding.SimpleSmoothModifier.SmoothType.Simple;
            simpSmooth.maxSegmentLength = 5;
            simpSmooth.iterations = 2;
            simpSmooth.strength = 0.5f;
        } else {
            Debug.LogError(String.Format("Hero \"{0}\" don't have Seeker component.", name));
        }

        gameObject.tag = "Player";
        Util.setLayer(transform, Util.PLAYER_LAYER);
        
        // The name panel follows a child bone named "name"; with no such bone the hero gets no
        // panel.
        nameTr = Util.getChildBone(mob.CachedTr, "name");
        if (nameTr != null) {
            namePanel = Util.gameMan.nameboardPanel.createNamePanel(nameTr, new Vector2(0, -48), "panel_name");
            namePanel.setName(getName());
            namePanel.showBar(false);
        } else {
            Debug.LogError(String.Format("Can't find \"name\" bone on the \"{0}\".", name));
        }

        // initializePlayMaker fills the FSM's mob variable before the flag is raised, so the FSM
        // already sees the mob when it reacts to isResourceLoaded.
        playMakerObj.PlayMakerFSM.enabled = true;
        initializePlayMaker();
        playMakerObj.PlayMakerFSM.Fsm.GetFsmBool("isResourceLoaded").Value = true;
    }

    #region from MonoBehaviour
    internal void Awake() {
        initialize();
    }
    protected virtual void initialize() {}

    internal void Start() {
        starting();
    }
    protected virtual void starting() {}

    internal void OnDestroy () {
        if (mob != null) {
            this.mob.onStopE -= onReachTarget;
        }
        terminate();
    }
    protected virtual void terminate() {}

    internal void FixedUpdate() {
        fixedUpdate();
    }
    protected virtual void fixedUpdate() {}

    internal void Update() {
        update();
    }
    protected virtual void update(){}

    internal void LateUpdate() {
        lateUpdate();
    }
    protected virtual void lateUpdate(){}
    #endregion
    
    #endregion

    #region Private methods
    /// <summary>
    /// Bridges the mob's stop event into the FSM as "reach waypoint".
    /// </summary>
    private void onReachTarget() {
        playMakerObj.PlayMakerFSM.Fsm.Event("reach waypoint");
    }

    /// <summary>
    /// Issues two independent requests in the "3D" group, each tagged with its own snapshot of
    /// bodyResInfo.
    /// </summary>
    private void loadAvatar() {
        Util.resMan.loadResource(
            "prefabs/characters/" + bodyResInfo.filename, bodyResInfo.objectName, typeof(MOLMob),
            0, onBodyDownloaded, new AvatarLoadedUserData(bodyResInfo), "3D"
        );

        Util.resMan.loadResource(
            "prefabs/animations/" + bodyResInfo.animFilename, "idle1", typeof(AnimationClip),
            0, onAnimationDownloaded, new AvatarLoadedUserData(bodyResInfo), "3D"
        );
    }

    private void initializePlayMaker() {
        playMakerObj.PlayMakerFSM.Fsm.GetFsmGameObject("mob").Value = mob.gameObject;
    }

    /// <summary>
    /// Calls with progress below 1.0 are ignored. A previous mob is destroyed before the clone
    /// replaces it, and the clone stays inactive until loadResources.
    /// </summary>
    protected void onBodyDownloaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, Type type, int version, object userData, string resGroup, float progress, string error) {
        if (progress >= 1.0f) {
            if (asset != null) {
                AvatarLoadedUserData avatarLoadedUserData = userData as AvatarLoadedUserData;
                if (avatarLoadedUserData != null && bodyResInfo.id == avatarLoadedUserData.bodyResInfo.id) {
                    if (mob != null && mob.CachedGo) {
                        UnityEngine.Object.Destroy(mob.CachedGo);
                    }
                    mob = UnityEngine.Object.Instantiate(asset, Vector3.zero, Quaternion.identity) as MOLMob;
                    if (mob != null) {
                        mob.name = objectName;
                        mob.CachedGo.SetActive(false);
                    } else {
                        Debug.LogError("Clone MOLMob failed.");
                    }
                }
            } else {
                Debug.LogError(String.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
            }
        }
    }

    /// <summary>
    /// After the idle1 clip arrives, every AnimationClip in its bundle is added under its own name.
    /// This step uses mob, so it depends on onBodyDownloaded having set it for the same body id.
    /// </summary>
    protected void onAnimationDownloaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, Type type, int version, object userData, string resGroup, float progress, string error) {
        if (progress >= 1.0f) {
            AnimationClip animationClip = asset as AnimationClip;
            if (animationClip != null) {
                AvatarLoadedUserData avatarLoadedUserData = userData as AvatarLoadedUserData;
                if (avatarLoadedUserData != null && bodyResInfo.id == avatarLoadedUserData.bodyResInfo.id) {
                    UnityEngine.Object[] animationGroup = assetBundle.LoadAll();
                    for (int i = 0; i < animationGroup.Length; ++i) {
                        AnimationClip ac = animationGroup[i] as AnimationClip;
                        if (ac != null) {
                            mob.animation.AddClip(ac, ac.name);
                        }
                    }
                    loadResources();
                }
            } else {
                Debug.LogError(String.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
            }
        }
    }
    #endregion

    #region Inner classes
    /// <summary>
    /// Records which body a load request was made for, so the result can be compared against
    /// bodyResInfo when it arrives.
    /// </summary>
    protected class AvatarLoadedUserData {
        public MobResourceConf.Info bodyResInfo;

        public AvatarLoadedUserData(MobResourceConf.Info bodyResInfo) {
            this.bodyResInfo = bodyResInfo;
        }
    }
    #endregion
}
