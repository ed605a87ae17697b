/*
 * Shows a queue of dialogue entries parsed from one encoded string, one entry per click, with the
 * speaker's name and a loaded character avatar on the left or right. setup fills dialogueList;
 * starting waits a frame and shows the first entry; each continue click removes and shows the
 * next; skip empties the queue. When continueDialogue finds the queue empty it sets isDestroyed
 * and asks the widget manager to destroy the panel, and any later call does nothing. Avatar
 * prefabs and animations load asynchronously into the speaker's side transform, and
 * onUIAvatarLoaded turns off the new avatar's collider.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Fenbemex.ExMethod.Collection;
using MoeOfLegends;

/// <summary>
/// 萌兽剧情界面
/// </summary>
public sealed class PetDialoguePanel : NGUIExtraWidget
{
	public		NGUIExtraControl	continueCtrl;
	public		NGUIExtraControl	skipCtrl;
	public		UILabel				dialogueLab;		
	public		Transform			leftAvatarTr;
	public		Transform			rightAvatarTr;		// 头像位置
	public		GameObject 			leftNameGo;
	public		GameObject 			rightNameGo;		// 名称位置
	public		UILabel				leftNameLab;
	public		UILabel				rightNameLab;		// 对话人物名称
	public		UILabel				continueLab;		// 点击继续按钮
	public		GameObject			lightGo;			// 背光


	/// <summary>
	/// Consumed from the front, so index 0 is the next entry to show. setup appends, so a second
	/// setup call adds to whatever remains.
	/// </summary>
	private	readonly List<GuideDialoguePanel.DialogueInfo>	dialogueList 	= new List<GuideDialoguePanel.DialogueInfo>();
	/// <summary>
	/// Set once the panel has asked to be destroyed, so a further click cannot request destruction
	/// a second time.
	/// </summary>
	private	bool	isDestroyed	= false;

	#region public

	/// <summary>
	/// setup the controls
	/// </summary>
	/// <param name="dialogueStr"></param>
	public void setup(string dialogueStr, bool useLight)
	{
		lightGo.SetActive(useLight);

		// Entries are separated by "##" and fields within an entry by '#'. For example,
		// "7#1#a#b#c##0#2#d#e#f" yields two entries of five fields each. Empty entries from
		// leading, trailing or doubled separators are dropped.
		var strs	= dialogueStr.Split(new string[] {"##"}, StringSplitOptions.RemoveEmptyEntries);
		
		if(strs.Length > 0)
		{
			for(int i = 0, count = strs.Length; i < count; i++)
			{
				var str		= strs[i].Split(new char[] {'#'});
				
				// An entry with fewer than five fields is skipped, and fields past the fifth are
				// ignored. int.Parse throws on a non-numeric first or second field.
				if(str.Length >= 5)
				{
					var resId	= int.Parse(str[0]);
					resId		= resId > 0 ? 
									resId : Util.gameMan.hero.getBodyResId(); // 如果没有则为主角
					
					var mobRes	= Util.confMan.mobResourceConf.getInfoById(resId);
					var dir		= int.Parse(str[1]);
					
					dialogueList.Add(new GuideDialoguePanel.DialogueInfo(mobRes, dir,
																			str[2],
																			str[3],
																			str[4]));
				}
			}
		}
		
		// With one entry or none there is nothing to skip, so the skip control is hidden.
		if(dialogueList.Count <= 1)
		{
			skipCtrl.CachedGo.SetActive(false);
		}
		else
		{
			skipCtrl.CachedGo.SetActive(true);
		}
	}

	#endregion

	protected override void initialize()
	{
		base.initialize();
		
		// Each control falls back to a lookup by child name when it was not assigned in the
		// inspector.
		if(continueCtrl == null)
		{
			continueCtrl	= this.getChildControl<NGUIExtraControl>("dialogue");
		}
		continueCtrl.clickCallbacks.Add(onBtnContinueClicked);
		
		if(skipCtrl == null)
		{
			skipCtrl		= this.getChildControl<NGUIExtraControl>("skip");
		}
		skipCtrl.clickCallbacks.Add(onBtnSkipClicked);
		
		if(dialogueLab == null)
		{
			dialogueLab	= this.getChildControl<UILabel>("lab_dialogue");
		}
		if(leftAvatarTr == null)
		{
			leftAvatarTr	= this.getChildControl<Transform>("left_avatar_mob");
		}
		if(rightAvatarTr == null)
		{
			rightAvatarTr	= this.getChildControl<Transform>("right_avatar_mob");
		}
		if(leftNameGo == null)
		{
			leftNameGo	= this.getChildControl<Transform>("left_name").gameObject;
		}
		if(rightNameGo == null)
		{
			rightNameGo	= this.getChildControl<Transform>("right_name").gameObject;
		}
		if(leftNameLab == null)
		{
			leftNameLab		= this.getChildControl<UILabel>("lab_left_name");
		}
		if(rightNameLab == null)
		{
			rightNameLab	= this.getChildControl<UILabel>("lab_right_name");
		}
		if(continueLab == null)
		{
			continueLab		= this.getChildControl<UILabel>("lab_continue");
		}
		if(lightGo == null)
		{
			lightGo			= this.getChildControl<Transform>("avatar_light").gameObject;
		}
	}
	
	protected override void starting()
	{
		base.starting();
		
		// The first entry is shown only after the end of the current frame, so entries that setup
		// adds later in the same frame are already queued.
		StartCoroutine(delayContinueDialogue());
	}

	internal override void closing()
	{
		base.closing();
	}

	protected override void terminate()
	{
		base.terminate();
	}

	internal override void pushing (bool isIn, float delay)
	{
		base.pushing (isIn, delay);
	}

	internal override void popping (bool isIn, float delay)
	{
		base.popping(isIn, delay);
	}

	internal override void fixedUpdate()
	{
		base.fixedUpdate();
	}
	
	private	IEnumerator	delayContinueDialogue()
	{
		yield return new WaitForEndOfFrame();
		continueDialogue();
	}
	#region private

	private void continueDialogue()
	{
		if(isDestroyed) return;
		
		// An empty queue destroys the panel instead of showing anything.
		if(dialogueList == null || dialogueList.Count == 0)
		{
			isDestroyed	= true;
			Util.nguiExtraMan.destroyWidget(this);
		}
		else
		{
			var info			= dialogueList[0];
			dialogueList.RemoveAt(0);
			
			// Both labels get the same text, and only one name object is made visible below. A
			// name of "&" is replaced by the hero's role name.
			rightNameLab.text	= leftNameLab.text = (info.name == "&" ? Util.gameMan.hero.roleName : info.name);
			
			if(info.leftOrRight == (int)GuideDialoguePanel.InfoDir.LEFT)
            {
                leftNameGo.SetActive(true);
                rightNameGo.SetActive(false);
            }
			else
			{
                leftNameGo.SetActive(false);
                rightNameGo.SetActive(true);
			}
			
			// WrapText works from NGUIText's current settings, so the label's settings are loaded
			// into NGUIText first.
			dialogueLab.UpdateNGUIText();
			string text;
			NGUIText.WrapText(info.dialogue, out text);
			dialogueLab.text = text;
			
			// Destroy only takes effect at the end of the frame, so the old avatars are also
			// detached from their parents. Otherwise GetChild(0) in onUIAvatarLoaded could still
			// find an old avatar. Detaching happens after the loops because reparenting while
			// iterating a transform changes its children.
			var destroyList	= new BetterList<Transform>();
			foreach (Transform tr in leftAvatarTr)
			{
				destroyList.Add(tr);
				Destroy(tr.gameObject);
			}
			foreach (Transform tr in rightAvatarTr)
			{
				destroyList.Add(tr);
				Destroy(tr.gameObject);
			}
			for (int i = 0, count = destroyList.size; i < count; i++)
			{
				destroyList[i].parent	= null;
			}
			
			var usedTr		= info.leftOrRight == (int)GuideDialoguePanel.InfoDir.LEFT ? leftAvatarTr : rightAvatarTr;
			
			var mobResInfo	= info.mobResInfo;
			// The character and its animation both load into the speaker's side. That transform is
			// passed as user data so the callbacks know where to place them.
			Util.resMan.loadResource("prefabs/characters/" + mobResInfo.filename, mobResInfo.objectName, typeof(MOLMob),
										0, onUIAvatarLoaded, usedTr, "Small", false, false);
			Util.resMan.loadResource("prefabs/animations/" + mobResInfo.animFilename, info.animName, typeof(AnimationClip),
										0, Util.onUIAvatarAnimationLoaded, usedTr, "Small", false, false);
		}
	}
	
	#endregion

	#region on button callback

	private	void	onBtnContinueClicked(NGUIExtraControl sender)
	{
		continueDialogue();
	}
	
	private	void	onBtnSkipClicked(NGUIExtraControl sender)
	{
		dialogueList.Clear();
		continueDialogue();
	}
	
	private void onUIAvatarLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, 
                                    string objectName, System.Type type, int version, object userData, string resGroup,
                                    float progress, string error)
    {
		// Calls with progress below 1 are progress reports and are ignored.
		if(progress >= 1)										// 加载进度完成时
		{
			if(asset != null)
			{
				var tr	= userData as Transform;
				
				// The second test is Unity's object truth check, which is false once the transform
				// has been destroyed, for example by the panel closing before loading finished.
				if(tr != null && tr)
				{
                    Util.onUIAvatarLoaded(assetBundle, asset, url, objectName, type,
                                            version, userData, resGroup,
                                            progress, error);
					
					// Relies on the loaded avatar being the first child of the side transform. Its
					// collider, if any, is disabled so the avatar takes no raycast hits.
					var	rootTr	= tr.GetChild(0);
					if(rootTr.collider != null)
					{
						rootTr.collider.enabled	= false;
					}
				}
			}
			else
			{
				Debug.LogError("The asset \"" + objectName + "\" from \"" + url + "\" is null.");
			}
		}
    }
	#endregion
}
