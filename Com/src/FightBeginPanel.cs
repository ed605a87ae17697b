/*
 * Plays an intro effect at the centre anchor, then after one second starts the fight and destroys
 * itself. setup must run before starting, since starting instantiates effectGo and destroyThis
 * uses fightScene.
 */
using UnityEngine;
using MoeOfLegends;

public sealed class FightBeginPanel : NGUIExtraWidget
{
	#region Field
	private FightScene2 fightScene = null;
	
	private GameObject effectGo = null;
	#endregion

	#region Event
	public void setup(FightScene2 fightScene, GameObject effectGo)
	{
		this.fightScene = fightScene;
		this.effectGo = effectGo;
	}
	#endregion

	#region Override
	protected override void starting()
	{
		base.starting ();

		UIAnchor ancher = getChildControl<UIAnchor>("ancher_center");
		GameObject effInstance = Instantiate(effectGo) as GameObject;
		effInstance.transform.parent = ancher.transform;
		effInstance.transform.localPosition = Vector3.zero;
		effInstance.transform.localScale = Vector3.one;
		ChangeRenderQueue rdChanger = effInstance.AddComponent<ChangeRenderQueue>();
		// The effect instance is drawn with render queue 3100.
		rdChanger.renderQueue = 3100;
		
		Invoke("destroyThis", 1f);
	}
	#endregion

	#region Method
	private void destroyThis()
	{
		fightScene.beginFight();
		Util.nguiExtraMan.destroyWidget(this);
	}
	#endregion
}
