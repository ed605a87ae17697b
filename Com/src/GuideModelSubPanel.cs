/*
 * Shows one guide character under avatarTr and keeps its idle animation running. starting looks up
 * mobResId and loads the character prefab through the shared Util handler and the idle clip
 * through this class's own handler. That handler takes avatarTr's first child as mobTr, adds every
 * clip in the bundle, and plays the requested clip. FixedUpdate restarts the idle clip whenever
 * nothing is playing and isKeepAnim is set.
 */
using MoeOfLegends;
using System.Linq;

public sealed class GuideModelSubPanel : NGUIExtraSubWidget {
    public UnityEngine.Transform avatarTr;
    /// <summary>
    /// Stays null until the animation load finishes, so playAnim and FixedUpdate do nothing before
    /// then.
    /// </summary>
    public UnityEngine.Transform mobTr;
    public int mobResId = 30000007;//设置默认mob id
    public string idleAnimName = "idle1";
    public bool isKeepAnim = true;



    /// <summary>
    /// Any clip added from the animation bundle can be played by name; with isKeepAnim set, idle
    /// resumes once it ends.
    /// </summary>
    public void playAnim(string animName) {
        if (mobTr != null && mobTr.animation != null) {
            mobTr.animation.Play(animName);
        }
    }

    protected override void initialize() {
        base.initialize();
    }

    protected override void starting() {
        base.starting();
        loadGuideModel();
    }

    void loadGuideModel() {
        MobResourceConf.Info mobResInfo = Util.confMan.mobResourceConf.getInfoById(mobResId);
        Util.resMan.loadResource("prefabs/characters/" + mobResInfo.filename, mobResInfo.objectName, typeof(MOLMob), 0, MoeOfLegends.Util.onUIAvatarLoaded, avatarTr, "Small",false, false);
        Util.resMan.loadResource("prefabs/animations/" + mobResInfo.animFilename, idleAnimName, typeof(UnityEngine.AnimationClip), 0, onUIAvatarAnimationLoaded, avatarTr, "Small", false, false);
    }

    protected override void terminate() {
        base.terminate();
    }

    internal void FixedUpdate() {
        // Runs every physics step, so a finished clip is replaced by the idle clip within one
        // step.
        if (isKeepAnim && mobTr != null && mobTr.animation != null && !mobTr.animation.isPlaying) { playAnim(idleAnimName); }
    }

    public void onUIAvatarAnimationLoaded(UnityEngine.AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, System.Type type, int version, System.Object userData, string resGroup, float progress, string error) {
        if (progress >= 1.0f) {
            UnityEngine.Transform parent = userData as UnityEngine.Transform;
            if (parent != null && (bool)parent.gameObject) {
                UnityEngine.AnimationClip animClip = asset as UnityEngine.AnimationClip;
                if (animClip != null) {
                    // Takes the parent's first child as the model and relies on the character
                    // prefab having been attached already.
                    mobTr = parent.GetChild(0);

                    // Every clip in the bundle is added, not only the requested one, so playAnim
                    // can switch to any of them.
                    var animAssetsArr = assetBundle.LoadAll();
                    for (int i = 0; i < animAssetsArr.Length; i++) {
                        UnityEngine.AnimationClip clip = animAssetsArr[i] as UnityEngine.AnimationClip;
                        if (clip != null) {
                            mobTr.animation.AddClip(clip, clip.name);
                        }
                    }

                    mobTr.collider.enabled = false;
                    parent.gameObject.SetActive(true);

                    // objectName is the clip name that was requested, idleAnimName here.
                    mobTr.animation.Play(objectName);
                } else {
                    UnityEngine.Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
                }
            }
        }
    }
}
