/*
 * Presents a fixed sequence of five hero rewards one at a time, each as a loaded 3D model with
 * name, class icon, descriptions and quality-dependent particle effects, plus a row of icons.
 * Display starts in onGuideCompleted, which starting calls directly or the guide's completion
 * callbacks call later. Each step loads a model, its animation and its audio; the animation
 * callback plays the position tween, and that tween's finish handler shows text, effects and
 * animations and enables clicking. A click advances loadModelCount and loads the next hero, and a
 * click on the last hero opens another widget and destroys this panel.
 */
using System.Collections.Generic;

using UnityEngine;

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class SpecialShowLotteryHeroPanel : NGUIExtraWidget
{
	public UISprite typeSpr;
	public NGUIExtraButton closeBtn;
	public NGUIExtraButton clickModel;
	public TweenPosition modelPos;
	public Transform avatarHeroTr;
	public UILabel heroName;
	public GameObject heroTitle;
	public TweenAlpha popHeroMsg;
	public UILabel heroHelpMsg;
	public ParticleSystem[] particleSys;
	public UISprite shadowSpr;
	public LotteryHeroIcon2 iconTemplate;
	public UITable iconTab;
	public UISprite listIconBackgroundSpr;
	public GameObject callEffect;
	public UILabel itemDesc;
	/// <summary>
	/// Press state for checkMouseMove: set when the left button goes down and cleared on the frame
	/// it is released.
	/// </summary>
	private bool bInitMouse;
	private Vector3 mousePos1 = Vector3.zero;
	private Vector3 mousePos2 = Vector3.zero;
	/// <summary>
	/// Index of the hero being shown, used for both lsHeroInvCode and lsIcons; it starts at 0 and
	/// only onBtnModelClicked increases it.
	/// </summary>
	private int loadModelCount;
	private bool initFlag;
	private List<int> lsHeroInvCode = new List<int>();
	private List<LotteryHeroIcon2> lsIcons = new List<LotteryHeroIcon2>();
	private int currentQuality;
	/// <summary>
	/// Becomes true only when the model's position tween finishes, and the next accepted click
	/// clears it, so a click cannot skip a hero that is still loading or moving in.
	/// </summary>
	private bool canClicked;
	/// <summary>
	/// Chooses the box path in onModelPositionFinished: no message pop-up, the model plays "open"
	/// instead of "win" then "idle1", and no pet dialogue appears.
	/// </summary>
	private bool isBoxFlag;
	
	/// <summary>
	/// Finish handler of modelPos, registered in initialize; the animation-loaded callbacks start
	/// that tween only after the clips have been added, so the clip names used here exist.
	/// </summary>
	public void onModelPositionFinished()
	{
		heroTitle.SetActive(true);
		shadowSpr.gameObject.SetActive(true);
		heroHelpMsg.gameObject.SetActive(true);
		if(!isBoxFlag)
		{
			popHeroMsg.duration = 0.5f;
			popHeroMsg.PlayForward();
		}
		
		clickModel.GetComponent<TweenPosition>().ResetToBeginning();
		clickModel.GetComponent<TweenPosition>().PlayForward();
		//handle rare effect.
		if(currentQuality == 3)
		{
			// Quality 3 plays only the first effect, quality 4 and above also play the second, and
			// every hero plays the third, so quality 5 plays all three.
			particleSys[0].Play();
		}
		
		if(currentQuality >= 4)
		{
			particleSys[1].Play();
			particleSys[0].Play();
		}
		
		particleSys[2].Play();
		callEffect.SetActive(false);
		if(!isBoxFlag)
		{
			// Cross-fades into "win" and queues "idle1" to follow it; both clips were added to the
			// model's Animation when its bundle loaded.
			Animation anim = avatarHeroTr.GetComponentInChildren<Animation>();
			anim.CrossFade("win", 0.3f);
			anim.CrossFadeQueued("idle1", 0.3f);
		}
		else
		{
			Animation anim = avatarHeroTr.GetComponentInChildren<Animation>();
			anim.Stop();
			anim.CrossFade("open", 0.3f);
		}
		
		// Animates the icon at the same index, so lsIcons needs at least as many entries as
		// lsHeroInvCode; starting creates ten icons for five codes.
		lsIcons[loadModelCount].playScale();
		canClicked = true;

		if(!isBoxFlag)
		{
			int petType = MOLStorage.getPetType(lsHeroInvCode[loadModelCount]);
			// Shows the pet dialogue only the first time a pet type is obtained, excluding type
			// 21, and sets the flag first so later showings of the same type skip the dialogue.
			if(Util.settingMan.isFirstGotPet(petType) && petType!=21)
			{
				Util.settingMan.setFirstGotPet(petType, true);
				Util.gameMan.storage.showPetDialogue(lsHeroInvCode[loadModelCount], false);
			}
		}
	}

	/// <summary>
	/// Box variant of loadAvatarAnimationModel: maps item quality to a fixed mob resource, with
	/// white and green sharing one entry and golden, orange and red sharing another, then loads the
	/// model and an animation that completes in onUIBoxAnimationLoaded.
	/// </summary>
	private void LoadBoxAnimationModel()
	{
		InvBaseConf.Info getInv = Util.confMan.invBaseConf.getInfoById((int)lsHeroInvCode[this.loadModelCount]);
		this.lsIcons[this.loadModelCount].setupIcon(getInv);
		this.currentQuality = getInv.quality;
		this.heroName.text = string.Format("{0}", OtherExMethod.getNameWithQualityColor(getInv, false, string.Empty));
		this.typeSpr.cachedGameObject.SetActive(true);
		this.typeSpr.spriteName =  "ui_spr_baoxiangtubiao";
		this.itemDesc.text = getInv.desc;
		this.popHeroMsg.ResetToBeginning();
		MobResourceConf.Info mobResInfo = null;
		switch (this.currentQuality) 
		{
			case (int)MOLStorage.Quality.QUALITY_WHITE:
				mobResInfo = Util.confMan.mobResourceConf.getInfoById((int)78000001);
				break;
			case (int)MOLStorage.Quality.QUALITY_GREEN:
				mobResInfo = Util.confMan.mobResourceConf.getInfoById((int)78000001);
				break;
			case (int)MOLStorage.Quality.QUALITY_BLUE:
				mobResInfo = Util.confMan.mobResourceConf.getInfoById((int)78000002);
				break;
			case (int)MOLStorage.Quality.QUALITY_PURPLE:
				mobResInfo = Util.confMan.mobResourceConf.getInfoById((int)78000004);
				break;
			case (int)MOLStorage.Quality.QUALITY_GOLDEN:
				mobResInfo = Util.confMan.mobResourceConf.getInfoById((int)78000003);
				break;
			case (int)MOLStorage.Quality.QUALITY_ORANGE:
				mobResInfo = Util.confMan.mobResourceConf.getInfoById((int)78000003);
				break;
			case (int)MOLStorage.Quality.QUALITY_RED:
				mobResInfo = Util.confMan.mobResourceConf.getInfoById((int)78000003);
				break;
		}
		Util.resMan.loadResource("prefabs/characters/" + mobResInfo.filename, mobResInfo.objectName, typeof(MOLMob), 0, new ResourceMan.LoadingCallback(Util.onUIAvatarLoaded), this.avatarHeroTr, "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + mobResInfo.animFilename, "idle1", typeof(AnimationClip), 0, new ResourceMan.LoadingCallback(this.onUIBoxAnimationLoaded), this.avatarHeroTr, "Small", false, false);

	}

	/// <summary>
	/// Looks up the hero at loadModelCount in the hero, resource and item tables, and fills the
	/// quality-coloured name, the class icon and both descriptions. It then requests the model, the
	/// animation and the audio, passing avatarHeroTr as userData to each request.
	/// </summary>
	private void loadAvatarAnimationModel()
	{
		MobHeroConf.Info mobInfo = Util.confMan.mobHeroConf.getInfoById((int)lsHeroInvCode[this.loadModelCount]);
		MobResourceConf.Info mobResInfo = Util.confMan.mobResourceConf.getInfoById((int)mobInfo.resId);
		InvBaseConf.Info getInv = Util.confMan.invBaseConf.getInfoById((int)lsHeroInvCode[this.loadModelCount]);
		currentQuality = getInv.quality;
		this.heroName.text = string.Format("[{0}]{1}[-]", MOLStorage.getQualityColorCode((MOLStorage.Quality)currentQuality), mobInfo.name);
		this.typeSpr.cachedGameObject.SetActive(true);
		this.typeSpr.spriteName = MOLHero.classIconSpriteNames[(int)mobInfo.clazz];
		// The item description must contain a '|': the text after it goes to the pop-up and the
		// text before it to itemDesc. Without one, Split returns a single element and index 1
		// throws.
		popHeroMsg.GetComponentInChildren<UILabel>().text = getInv.desc.Split('|')[1];
		itemDesc.text = getInv.desc.Split('|')[0];
		this.lsIcons[this.loadModelCount].setupIcon(getInv);
		// Util.onUIAvatarLoaded places the model, and the animation and audio callbacks below
		// expect it to be the first child of avatarHeroTr by the time they run.
		Util.resMan.loadResource("prefabs/characters/" + mobResInfo.filename, mobResInfo.objectName, typeof(MOLMob), 0, new ResourceMan.LoadingCallback(Util.onUIAvatarLoaded), this.avatarHeroTr, "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + mobResInfo.animFilename, "win", typeof(AnimationClip), 0, new ResourceMan.LoadingCallback(this.onUIAvatarAnimationLoaded), this.avatarHeroTr, "Small", false, false);
		Util.resMan.loadResource("prefabs/audios/" + mobResInfo.animFilename, mobResInfo.animFilename.Replace(".unity3d", string.Empty), typeof(AudioClip), 0, new ResourceMan.LoadingCallback(SpecialShowLotteryHeroPanel.onUIAvatarAudioLoaded), this.avatarHeroTr, "Small", false, false);
	}

	/// <summary>
	/// Same steps as onUIAvatarAnimationLoaded, except that the container is scaled 12x instead of
	/// 15x.
	/// </summary>
	public void onUIBoxAnimationLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error)
	{
		if(progress >= 1.0f)
		{
			Transform trans = userData as Transform;
			if(trans != null && trans.gameObject)
			{
				trans.localScale = new Vector3(12f, 12f, 12f);
				AnimationClip idleAnim = asset as AnimationClip;
				if(idleAnim != null)
				{
					trans = trans.GetChild(0);
					UnityEngine.Object[] clips = assetBundle.LoadAll();
					for(int i = 0; i < clips.Length; i++)
					{
						AnimationClip clip = clips[i] as AnimationClip;
						if(clip != null)
						{
							trans.animation.AddClip(clip, clip.name);
						}
					}
					trans.animation.Stop();
					trans.animation.Play("idle1");
					modelPos.PlayForward();
				}
				else
				{
					UnityEngine.Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
				}
			}
		}
	}

	public void onUIAvatarAnimationLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error)
	{
		// Progress reports before completion are ignored; only the final call, with progress at 1,
		// does the setup.
		if(progress >= 1.0f)
		{
			Transform trans = userData as Transform;
			if(trans != null && trans.gameObject)
			{
				trans.localScale = new Vector3(15f, 15f, 15f);
				AnimationClip idleAnim = asset as AnimationClip;
				if(idleAnim != null)
				{
					trans = trans.GetChild(0);
					// Adds every clip in the bundle under its own name, not just the requested
					// "win", so later calls by name can also find "idle1".
					UnityEngine.Object[] clips = assetBundle.LoadAll();
					for(int i = 0; i < clips.Length; i++)
					{
						AnimationClip clip = clips[i] as AnimationClip;
						if(clip != null)
						{
							trans.animation.AddClip(clip, clip.name);
						}
					}
					trans.animation.Stop();
					trans.animation.Play("idle1");
					// Starting the tween here ties onModelPositionFinished, and so canClicked, to
					// a successful animation load; a null asset only logs an error, and the panel
					// keeps waiting.
					modelPos.PlayForward();
				}
				else
				{
					UnityEngine.Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
				}
			}
		}
	}
	
	/// <summary>
	/// Attaches a new AudioSource to the loaded model and plays the clip once; if the model is not
	/// yet parented and the transform has no child, the clip is dropped without an error.
	/// </summary>
	public static void onUIAvatarAudioLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error)
	{
		if(progress >= 1.0f)
		{
			AudioClip clip = asset as AudioClip;
			if(clip != null)
			{
				Transform trans = userData as Transform;
				if(trans != null && trans.gameObject && trans.childCount > 0)
				{
					trans = trans.GetChild(0);
					trans.gameObject.AddComponent<AudioSource>();
					trans.audio.playOnAwake = false;
					trans.audio.clip = clip;
					trans.audio.Play();
				}
			}
			else
			{
				UnityEngine.Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
			}
		}
	}
	
	/// <summary>
	/// Resolves any reference not set in the inspector by child name, hooks up the tween-finish and
	/// model-click handlers, and hides the title, help text, shadow and all effects until a hero
	/// arrives.
	/// </summary>
	protected override void initialize()
	{
		base.initialize();
		if(typeSpr == null)
		{
			typeSpr = getChildControl<UISprite>("spr_hero_type_icon");
		}
		
		if(avatarHeroTr == null)
		{
			avatarHeroTr = getChildControl<Transform>("avatar");
		}
		
		if(modelPos == null)
		{
			modelPos = getChildControl<TweenPosition>("avatar_hero");
		}
		modelPos.SetOnFinished(onModelPositionFinished);
		
		if(clickModel == null)
		{
			clickModel = getChildControl<NGUIExtraButton>("spr_click_background");
		}
		
		clickModel.clickCallbacks.Add(onBtnModelClicked);
		
		
		if(heroName == null)
		{
			heroName = getChildControl<UILabel>("lab_name");
		}
		
		if(popHeroMsg == null)
		{
			popHeroMsg = getChildControl<TweenAlpha>("pop_mob");
		}
		
		if(heroHelpMsg == null)
		{
			heroHelpMsg = getChildControl<UILabel>("lab_help_msg");
		}
		
		if(shadowSpr == null)
		{
			shadowSpr = getChildControl<UISprite>("spr_shadow");
		}
		
		shadowSpr.gameObject.SetActive(false);
		if(iconTab == null)
		{
			iconTab = getChildControl<UITable>("icon_list");
		}
		if(listIconBackgroundSpr == null)
		{
			listIconBackgroundSpr = getChildControl<UISprite>("spr_front_background");
		}
		if(itemDesc == null)
		{
			itemDesc = getChildControl<UILabel>("lab_item_desc");
		}
		for (int i = 0; i < particleSys.Length; i++)
		{
			if (particleSys[i] != null)
			{
				particleSys[i].Stop();
			}
		}
		heroTitle.SetActive(false);
		heroHelpMsg.gameObject.SetActive(false);
		//whether use free guide flag.
		if(Util.gameMan.guide.isGuideActivated)
		{
			// While a guide is active, the first hero waits until a guide completes; starting
			// handles the case with no active guide.
			Util.gameMan.guide.guideCompletedCallbacks.Add(onGuideCompleted);
		}
	}
	
	/// <summary>
	/// Adds the five hero codes in display order, clones the icon template ten times under the same
	/// parent for the table to lay out, and starts the first hero at once when no guide is running.
	/// </summary>
	protected override void starting()
	{
		base.starting();
		this.lsHeroInvCode.Add(80000003);
		this.lsHeroInvCode.Add(80000004);
		this.lsHeroInvCode.Add(80000005);
		this.lsHeroInvCode.Add(80000006);
		this.lsHeroInvCode.Add(80000007);
		for(int i=0; i < 10; i++)
		{
			LotteryHeroIcon2 icon = Instantiate(this.iconTemplate) as LotteryHeroIcon2;
			icon.name = "icon" + i.ToString();
			icon.CachedTr.parent = this.iconTemplate.CachedTr.parent;
			icon.CachedTr.localPosition = iconTemplate.CachedTr.localPosition;
			icon.CachedTr.localRotation = Quaternion.identity;
			icon.CachedTr.localScale = Vector3.one;
			icon.CachedGo.SetActive(true);
			icon.noTips = true;
			this.lsIcons.Add(icon);
		}
		this.iconTab.repositionNow = true;
		this.listIconBackgroundSpr.gameObject.SetActive(true);
		this.iconTab.gameObject.SetActive(true);
		this.initFlag = true;
		callEffect.SetActive(false);
		//whether use free guide flag.
		if(!Util.gameMan.guide.isGuideActivated)
		{
			onGuideCompleted(0);
		}
	}
	
	internal override void closing()
	{
		base.closing();
	}
	
	protected override void terminate()
	{
		Util.gameMan.guide.guideCompletedCallbacks.Remove(onGuideCompleted);
		base.terminate();
	}
	
	internal override void pushing(bool isIn, float delay)
	{
		base.pushing(isIn, delay);
	}
	
	internal override void popping(bool isIn, float delay)
	{
		base.popping(isIn, delay);
	}

	/// <summary>
	/// The guide id is ignored; this loads the first hero at loadModelCount 0 and shows the summon
	/// effect until onModelPositionFinished hides it.
	/// </summary>
	private void onGuideCompleted(int guideId)
	{
		// load showing pets.
		loadAvatarAnimationModel();
		callEffect.SetActive(true);
	}
	
	/// <summary>
	/// Returns true only on the first frame after the left button is released following a press,
	/// having stored both the press point and the release point in world space through the UI
	/// camera.
	/// </summary>
	private bool checkMouseMove()
	{
		if (Input.GetMouseButton(0))
		{
			if (!bInitMouse)
			{
				mousePos1.x = Input.mousePosition.x;
				mousePos1.y = Input.mousePosition.y;
				
				mousePos1 = Util.nguiExtraMan.uiCamera.camera.ScreenToWorldPoint(mousePos1);
				
				bInitMouse = true;
			}
		}
		else
		{
			if (bInitMouse)
			{
				mousePos2.x = Input.mousePosition.x;
				mousePos2.y = Input.mousePosition.y;
				
				mousePos2 = Util.nguiExtraMan.uiCamera.camera.ScreenToWorldPoint(mousePos2);
				bInitMouse = false;
				
				return true;
			}	
		}
		
		return false;
	}
	
	private void onBtnCloseClicked(NGUIExtraControl sender)
	{

	}
	
	/// <summary>
	/// With five codes, a click at index 0 to 3 resets the title and tweens, steps the index and
	/// loads the next hero with all effects stopped. A click at index 4 opens panel_dou_b_0 and
	/// destroys this panel instead. For example, index 3 becomes 4 and loads the fifth hero, and
	/// the next click leaves.
	/// </summary>
	private void onBtnModelClicked(NGUIExtraControl sender)
	{
		if(initFlag && canClicked)
		{
			canClicked = false;
			if(loadModelCount >= lsHeroInvCode.Count - 1)
			{
				Util.nguiExtraMan.showWidget("UI/panel_dou_b_0", "panel_dou_b_0", null, 0);
				Util.nguiExtraMan.destroyWidget(this);
				return;
			}
			if(loadModelCount != lsHeroInvCode.Count - 1)
			{
				heroTitle.SetActive(false);
				modelPos.ResetToBeginning();
				popHeroMsg.ResetToBeginning();
			}
			if(loadModelCount <= lsHeroInvCode.Count - 1)
			{
				loadModelCount++;
				if(loadModelCount <= lsHeroInvCode.Count - 1)
				{
					loadAvatarAnimationModel();
					for (int i = 0; i < particleSys.Length; i++)
					{
						if (particleSys[i] != null)
						{
							particleSys[i].Stop();
						}
					}
				}
			}
			else
			{
				loadModelCount++;
			}
		}
	}
}
