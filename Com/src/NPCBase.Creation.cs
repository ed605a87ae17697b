using UnityEngine;

using MoeOfLegends;

//////////////////////////////////////////////////
// NPC - Base: creation and removal
//////////////////////////////////////////////////
public partial class NPCBase {
    //--------------------------------------------------
    // 公共方法
    //--------------------------------------------------
    #region methods
    /// <summary>
    /// Starts loading the NPC's model and its animations (in the "3D" loading group); the model is
    /// attached and the name plate made once both have arrived (onModelDownloaded,
    /// onAnimationDownloaded, loadResources). The name plate icon is looked up by the object's
    /// name, so an NPC object not yet named after a known NPC takes the model's object name.
    /// </summary>
    public void setup(MobResourceConf.Info mobResInfo) {
        this.mobResInfo = mobResInfo;
        if (!npcIconSpriteNames.ContainsKey(name)) {
            name = mobResInfo.objectName;
        }
        Util.resMan.loadResource("prefabs/characters/" + mobResInfo.filename, mobResInfo.objectName, typeof(MOLMob),
            0, onModelDownloaded, null, "3D");
        Util.resMan.loadResource("prefabs/animations/" + mobResInfo.animFilename, "idle1", typeof(AnimationClip),
            0, onAnimationDownloaded, null, "3D");
    }

    /// <summary>
    /// Removes the NPC with its model; the name plate goes with it (OnDestroy).
    /// </summary>
    public void destroy() {
        // A model still waiting for its animations is not yet under this object.
        if (mob != null && mob.CachedGo) {
            Destroy(mob.CachedGo);
        }
        Destroy(gameObject);
    }
    #endregion
}
