/*
 * Shows a name, a level and a 3D avatar for a character. setup fills the labels and starts loading
 * the body prefab and its "idle1" animation under avatarTr. The quality and class indexes select
 * the body resource.
 */
using MoeOfLegends;
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
public sealed class AvaterSubPanel : NGUIExtraSubWidget
{
    public UISprite typeSpr;
	//名称等级
	public UILabel nameLab;
	public UILabel levelLab;

	//背景图片
	public UISprite backgroundSpr;
	//职业图片
	public Transform avatarTr;

	#region 继承接口
	/// <param name="name">角色或宠物名称。</param>
	public void setup(string name, string level, int nQuality, int nClazz)
    {
        this.refreshName(name, level, nClazz);
        loadAvatar(nQuality, nClazz);
	}
	#endregion

    protected override void initialize()
    {
        base.initialize();

        if (this.nameLab == null)
        {
            this.nameLab = this.getChildControl<UILabel>("lab_name");
        }
        if (this.levelLab == null)
        {
            this.levelLab = this.getChildControl<UILabel>("lab_level");
        }
        if(typeSpr == null)
        {
            typeSpr = this.getChildControl<UISprite>("spr_hero_type_icon");
        }
        if(backgroundSpr == null)
        {
            backgroundSpr = this.getChildControl<UISprite>("spr_background");
        }
        if (this.avatarTr == null)
        {
            this.avatarTr = Util.getChildBone(this.CachedTr, "avatar_mob");
        }
        // The background starts hidden and is shown only when refreshName gets both a name and a
        // level.
        this.backgroundSpr.gameObject.SetActive(false);
    }

    protected override void starting()
    {
        base.starting();
    }

    protected override void terminate()
    {
        base.terminate();
    }

    private void refreshName(string name, string level, int clazz)
	{
		// The labels and background appear only when both strings are non-empty; otherwise they
		// are cleared. The type icon is hidden in both cases.
		if (name.Length > 0 && level.Length > 0)
		{
			this.backgroundSpr.gameObject.SetActive(true);
			this.nameLab.text = name;
			this.levelLab.text = level;
            this.typeSpr.cachedGameObject.SetActive(false);
            this.typeSpr.spriteName = string.Empty;
		}
		else
		{
			this.backgroundSpr.gameObject.SetActive(false);
			this.nameLab.text = string.Empty;
			this.levelLab.text = string.Empty;
            this.typeSpr.cachedGameObject.SetActive(false);
        }
    }
    private void loadAvatar(int nQuality, int nClazz)
    {
        // The avatar node is hidden before the loads begin; the loads are then given this node.
        avatarTr.gameObject.SetActive(false);
        // Both indexes must be in range for roleBodyResIds, and the resulting id must exist in the
        // resource config.
        MobResourceConf.Info roleBodyRes = Util.confMan.mobResourceConf.getInfoById(MOLHero.roleBodyResIds[nQuality][nClazz]);
        // The prefab path is built from the resource's file name. Util.onUIAvatarLoaded gets the
        // result with avatarTr and "Small".
        Util.resMan.loadResource("prefabs/characters/" + roleBodyRes.filename, roleBodyRes.objectName, typeof(MOLMob), 0, new ResourceMan.LoadingCallback(Util.onUIAvatarLoaded), 
            avatarTr, "Small", false, false);
        // The "idle1" clip is loaded from the resource's animation file and passed to
        // Util.onUIAvatarAnimationLoaded for the same node.
        Util.resMan.loadResource("prefabs/animations/" + roleBodyRes.animFilename, "idle1", typeof(AnimationClip), 0, new ResourceMan.LoadingCallback(Util.onUIAvatarAnimationLoaded), 
            avatarTr, "Small", false, false);
    }
}
