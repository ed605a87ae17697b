/*
 * Runs the world boss lobby panel: it polls the game server for boss state, shows boss HP, the
 * revive countdown and the damage buff, and stages a small scene with the player's avatar, the
 * boss and up to five avatars of players from the damage list. Server replies arrive through five
 * message callbacks registered in initialize and removed in terminate. The info reply sets
 * rebornTime and schedules both the next poll and the auto-fight timer, and fixedUpdate checks
 * both every tick. Models and clips load asynchronously; their load callbacks start position
 * tweens whose finish callbacks move the scene along, with animationProcess holding one state per
 * list slot. A fight starts by running the self avatar toward the boss, and the fight request goes
 * out only when that tween ends.
 */
using UnityEngine;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class WorldBossPanel : NGUIExtraWidget
{
	/// <summary>
	/// Seconds between the end of one info reply and the next info request.
	/// </summary>
	const float REQUEST_INFO_TIME = 10.0f;
	/// <summary>
	/// Both prices are compared against tokens.values[0] before a reborn or buff request is
	/// offered.
	/// </summary>
	const long REBORN_PRICE = 20;
	const long BUFF_PRICE = 20;

	public NGUIExtraButton closeBtn;
	public UILabel nameLab;
	public UILabel hpLab;
	public UISlider hpSld;
	public NGUIExtraButton rebornBtn;
	public UISprite rebornSpr;
	public UILabel rebornLabel;
	public GameObject rebornGo;
	public UILabel rebornTimeLab;
	public NGUIExtraButton addBuffBtn;
	public NGUIExtraButton expandBtn;
	public UISprite damageBGSpr;
	public UIPanel othersDamagePanel;
	public Transform selfDamageTr;
	public WorldBossDamageInfoItem[] othersDamageInfoItems;
	public WorldBossDamageInfoItem selfDamageInfoItem;
	public GameObject autoGo;
	public Transform selfAvatarTr;
	public Transform bossAvatarTr;
	public Transform[] npcAvatarTr;
	public NGUIExtraButton bossBtn;
	public NGUIExtraControl ctrlAutoReborn;
	public NGUIExtraControl ctrlAutoFight;
	public NGUIExtraIconButton buffBtn;
	public TweenPosition shockBackground;
	public ParticleSystem shockEffect;
	public UISprite bossSpr;
	/// <summary>
	/// When above zero, loadBossAvatar loads this resource id instead of the one from the server
	/// reply.
	/// </summary>
	public int testID;
	public NGUIExtraAnimNumLabel animBuff;
	
	/// <summary>
	/// Starts at 0, so the first tick sends an info request at once; after that only an OK info
	/// reply sets a new time.
	/// </summary>
	float nextRequestInfoTime;
	/// <summary>
	/// Milliseconds until reborn while above zero; long.MinValue marks that the end of the
	/// countdown has already been applied to the button and avatar.
	/// </summary>
	long rebornTime;
	TimerInMillis timer;
	GoTweenFlow expandTween;
	bool isExpanded;
		
	public TweenPosition BossTween;
	public TweenPosition SelfTween;
	
	/// <summary>
	/// float.MaxValue means auto fight is not armed; otherwise fixedUpdate starts a fight once
	/// realtimeSinceStartup reaches it.
	/// </summary>
	private float autoFightTime = float.MaxValue;
	/// <summary>
	/// One state per list slot: 0 empty, 1 loading and running in, 2 arrived, 3 attacking, 4 boss
	/// answered, 5 knocked back and retreating.
	/// </summary>
	private int[] animationProcess = new int[5];
	private bool isPlayBoss = false;
	/// <summary>
	/// Despite its name, true while the self avatar is in its idle or living state; it goes false
	/// when the death clip is played and back to true when idle1 resumes.
	/// </summary>
	private bool isSelfDeath = true;
	/// <summary>
	/// Highest slot index whose run clip has started its entry tween; fixedUpdate uses it to wait
	/// for slot loads before auto fighting.
	/// </summary>
	private int loadModelSumCount = 0;
	/// <summary>
	/// Indices 0 to 4 are set when a list slot's run clip loads, 5 when the self run clip loads,
	/// and 6 when the boss idle3 clip loads.
	/// </summary>
	private bool[] loadResFlag = new bool[7];
	/// <summary>
	/// Damage-list index of the local hero: slots at or above it read the next list entry so the
	/// hero is skipped; 5 means no skip.
	/// </summary>
	public int nMovePos = 0;
	/// <summary>
	/// Set by an OK buff reply and consumed once by fixedUpdate to play the win clip.
	/// </summary>
	private bool isAddBuff = false;
	private bool deathOnce = false;
	/// <summary>
	/// True from the boss click until an OK fight reply; while set, fixedUpdate leaves the self
	/// avatar out of its idle fallback.
	/// </summary>
	private bool isFightBoss = false;
	/// <summary>
	/// Resource id of the loaded boss, used to choose which attack clip the boss plays.
	/// </summary>
	private int saveResId = 0;
	/// <summary>
	/// Keeps the auto-fight trigger to a single call while autoFightTime stays reached.
	/// </summary>
	private bool isClickedBoss = false;
		
	/// <summary>
	/// Sets up the elapsed-time source, starts loading the self avatar, shows the current buff and
	/// restores both toggles from the player's saved settings.
	/// </summary>
	protected override void starting()
	{
		base.starting();
		timer = new TimerInMillis();
		FixedUpdate();
		loadSelfAvatar();
		
		// The buff value shown is ten per stack, so 3 stacks display 30; with no buff it shows 0.
		HeroBuffInfo buff = Util.gameMan.hero.getBuffByCode(10000000);
		if(buff != null)
			animBuff.setValue(buff.Count*10);
		else
			animBuff.setValue(0);
		
		refreshBuff();
		
		UIToggle toggle = ctrlAutoReborn.GetComponent<UIToggle>();
		toggle.value = Util.gameMan.player.IsWorldBossAutoReborn;
		toggle = ctrlAutoFight.GetComponent<UIToggle>();
		toggle.value = Util.gameMan.player.IsWorldBossAutoFight;
	}
	
	internal override void closing()
	{
		base.closing();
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
	/// Runs the polling, auto fight, reborn countdown and self avatar animation each tick, then
	/// advances the boss scene once it is live.
	/// </summary>
	internal override void fixedUpdate()
	{
		base.fixedUpdate();
		
		if(Time.realtimeSinceStartup >= nextRequestInfoTime)
		{
			requestWorldBossInfo();
			// Parks the poll until the info reply schedules the next one, so a reply that never
			// arrives stops polling.
			nextRequestInfoTime = float.MaxValue;
		}
		
		// While any resource in the "All" group is still loading, the deadline moves forward by
		// each frame's time, delaying auto fight by the loading time; e.g. armed for 3 s ahead
		// with 1 s of loading, it fires after about 4 s.
		if(Util.resMan.getGroupTaskCount("All") > 0)
		{
			autoFightTime += Time.deltaTime;
		}
		
		if(Time.realtimeSinceStartup >= autoFightTime)
		{
			int i = 0;
				
			// Stops at the first slot not yet flagged; i reaches loadModelSumCount only when every
			// slot below it is flagged, e.g. a count of 2 needs flags 0 and 1.
			for(i = 0; i < loadModelSumCount; ++i)
			{
				if(loadResFlag[i] == false)
					break;
			}
			
			// Flags 5 and 6 are set by the self "run" and boss "idle3" clip callbacks;
			// isClickedBoss keeps this to one trigger per charge until autoFightTime is scheduled again.
			if(loadResFlag[5] == true && loadResFlag[6] == true && i == loadModelSumCount && isClickedBoss == false)
			{
				onBtnBossClicked(rebornBtn);
				isClickedBoss = true;
			}
		}
		else
		{
			// Clearing this while the deadline is in the future lets the next deadline trigger
			// again.
			isClickedBoss = false;
		}
		
		long elapsedTime = timer.getElapsedTime();
		
		// The reborn countdown and the button state change only on ticks where the timer reports
		// elapsed milliseconds.
		if(elapsedTime > 0)
		{
			if(rebornTime > 0)
			{
				rebornTime -= elapsedTime;
				// Rounds up, so 2500 ms left shows 3 s and 1 ms left shows 1 s.
				rebornTimeLab.text = string.Format(Util._("Reborn Time: {0}s"), Mathf.CeilToInt(rebornTime / 1000.0f));
				rebornLabel.text = Util._("Reborn");
				rebornSpr.spriteName = "ui_sprscale_anniu3";
				
				// The death clip is started once per countdown; clearing isSelfDeath stops it
				// restarting each tick and also blocks boss clicks until idle resumes.
				if(isSelfDeath == true && selfAvatarTr.GetComponentInChildren<Animation>() != null && selfAvatarTr.GetComponentInChildren<Animation>().GetClip("death") != null)
				{
					selfAvatarTr.GetComponentInChildren<Animation>().Stop();
					selfAvatarTr.GetComponentInChildren<Animation>().Play("death");
					
					isSelfDeath = false;
				}
			}
			else if(rebornTime > long.MinValue)
			{
				// Entered once after the countdown reaches zero or below; e.g. 300 ms left and 400
				// ms elapsed gives -100, the next tick lands here, and setting long.MinValue keeps
				// it from running again.
				rebornLabel.text = Util._("Challenge");
				rebornGo.SetActive(false);
				if(selfAvatarTr.GetComponentInChildren<Animation>() != null && selfAvatarTr.GetComponentInChildren<Animation>().GetClip("idle1") != null)
				{
					selfAvatarTr.GetComponentInChildren<Animation>().Stop();
					selfAvatarTr.GetComponentInChildren<Animation>().CrossFade("idle1", 0.3f);
					
					isSelfDeath = true;
				}
				rebornSpr.spriteName = "ui_sprscale_anniu7";
				rebornTime = long.MinValue;
			}
			
			// Called only after a positive elapsed value has been subtracted from the countdown.
			timer.update();
			
		}
		else
		{
			if(selfAvatarTr.GetComponentInChildren<Animation>() != null)
			{
				// A successful buff purchase plays the win clip once, but only when the avatar is
				// not in its death state.
				if(isAddBuff == true)
				{
					if(isSelfDeath == true)
						selfAvatarTr.GetComponentInChildren<Animation>().CrossFade("win", 0.3f);
					
					if(isAddBuff == true)
						deathOnce = true;
					else
						deathOnce = false;
					
					isAddBuff = false;
				}
				else if(isSelfDeath == false)
				{
					if(selfAvatarTr.GetComponentInChildren<Animation>().IsPlaying("win") == false && selfAvatarTr.GetComponentInChildren<Animation>().IsPlaying("death") == false)
					{
						if(deathOnce == true)
						{
							deathOnce = false;
						}
					}
				}
				else
				{
					// Falls back to idle1 whenever neither win nor idle1 is playing, except while
					// a fight run is under way.
					if(selfAvatarTr.GetComponentInChildren<Animation>().IsPlaying("win") == false && selfAvatarTr.GetComponentInChildren<Animation>().IsPlaying("idle1") == false)
					{
						if(isFightBoss == false && selfAvatarTr.GetComponentInChildren<Animation>().GetClip("idle1") != null)
						{						
							selfAvatarTr.GetComponentInChildren<Animation>().CrossFade("idle1", 0.3f);
						}
					}
				}
			}
		}
		
		// Set by the boss entry tween finishing, so the NPC attack loop only runs once the boss is
		// in place.
		if(isPlayBoss == true)
		{
			playBossAnimation();
		}
	}
	
	/// <summary>
	/// Steps each list slot through its attack cycle: arrived slots attack, and once an attack ends
	/// the boss either takes a wound (about one time in three) or counterattacks, choosing the clip
	/// by slot parity. It also restarts the run-in chain when every slot is back to 0.
	/// </summary>
	private void playBossAnimation()
	{	
		if(bossAvatarTr.GetComponentInChildren<Animation>() != null)
		{
			for(int i = 0; i < 5; ++i)
			{
				// Slots past the damage list's length are never animated, and the whole step ends
				// there.
				if(i >= othersDamageInfoItems.Length)
					return;
				
				switch(animationProcess[i])
				{
					case 2:
						npcAvatarTr[i].GetComponentInChildren<Animation>().Stop();
						if(i%2 == 0)
				        	npcAvatarTr[i].GetComponentInChildren<Animation>().PlayQueued("attack1");
						else
							npcAvatarTr[i].GetComponentInChildren<Animation>().PlayQueued("attack2");
						
						if(animationProcess[i] != 0 || animationProcess[i] != 5)
							animationProcess[i] = 3;
						
						break;
					case 3:
						if(npcAvatarTr[i].GetComponentInChildren<Animation>().IsPlaying("attack1") == false && npcAvatarTr[i].GetComponentInChildren<Animation>().IsPlaying("attack2") == false)
						{
							npcAvatarTr[i].GetComponentInChildren<Animation>().Stop();
					        npcAvatarTr[i].GetComponentInChildren<Animation>().PlayQueued("idle1");
							
							System.Random random = new System.Random();
							// Next(0,3) yields 0, 1 or 2, so the wound branch is taken for one of
							// three outcomes.
							int attackRandom = random.Next(0,3);
							
							if(attackRandom == 0)
							{
								// The boss reacts only when none of its attack or wound clips is
								// playing, so reactions from several slots don't cut each other
								// off.
								if(bossAvatarTr.GetComponentInChildren<Animation>().IsPlaying("attack3") == false &&
									bossAvatarTr.GetComponentInChildren<Animation>().IsPlaying("attack2") == false &&
									 bossAvatarTr.GetComponentInChildren<Animation>().IsPlaying("attack1") == false &&
									  bossAvatarTr.GetComponentInChildren<Animation>().IsPlaying("wound") == false)
								{
									bossAvatarTr.GetComponentInChildren<Animation>().Stop();
					        		bossAvatarTr.GetComponentInChildren<Animation>().PlayQueued("wound");
									
									npcAvatarTr[i].GetComponentInChildren<Animation>().Stop();
									if(i%2 == 0)
								   		 npcAvatarTr[i].GetComponentInChildren<Animation>().PlayQueued("attack1");
									else
										 npcAvatarTr[i].GetComponentInChildren<Animation>().PlayQueued("attack2");
								}
							}
							else
							{
								// Even slots make the boss use attack1, or attack2 for one
								// specific boss id; odd slots make it use attack3. The slot then
								// moves to state 4 until bossOnAttack knocks it back.
								if(bossAvatarTr.GetComponentInChildren<Animation>().IsPlaying("attack3") == false &&
									bossAvatarTr.GetComponentInChildren<Animation>().IsPlaying("attack2") == false &&
									 bossAvatarTr.GetComponentInChildren<Animation>().IsPlaying("attack1") == false &&
									  bossAvatarTr.GetComponentInChildren<Animation>().IsPlaying("wound") == false) 
								{
									int aa = i%2;
									switch(aa)
									{
										case 0:
											bossAvatarTr.GetComponentInChildren<Animation>().Stop();
											if(saveResId == 10000001)
								        		bossAvatarTr.GetComponentInChildren<Animation>().PlayQueued("attack2");
											else
												bossAvatarTr.GetComponentInChildren<Animation>().PlayQueued("attack1");
											
											if(animationProcess[i] != 0 || animationProcess[i] != 5)
												animationProcess[i] = 4;
											
											break;
										case 1:
											bossAvatarTr.GetComponentInChildren<Animation>().Stop();
								        	bossAvatarTr.GetComponentInChildren<Animation>().PlayQueued("attack3");
											
											if(animationProcess[i] != 0 || animationProcess[i] != 5)
												animationProcess[i] = 4;
											break;
									}
								}
							}
						}
						
						break;
				}
			}
			
			// True only when every slot has returned to 0 after retreating.
			bool allSlotsIdle = true;
			for(int k = 0; k < 5; ++k)
			{
				if(animationProcess[k] != 0)
				{
					allSlotsIdle = false;
				}
			}
			if(allSlotsIdle == true)
			{
					animationProcess[0] = 0;
					animationProcess[1] = 0;
					animationProcess[2] = 0;
					animationProcess[3] = 0;
					animationProcess[4] = 0;
				 	// Restarts the chain in slot 0 with the first list entry that is not the local
				 	// hero, matching the choice in onSelfAnimationFinished but without changing
				 	// nMovePos.
				 	if(othersDamageInfoItems[0].clazz >= 0 && othersDamageInfoItems[0].nameLab.text != Util.gameMan.hero.roleName)
                	{
                    	loadNpcAvatar(0, MOLHero.roleBodyResIds[0][othersDamageInfoItems[0].clazz]);
                	}
                	else if(othersDamageInfoItems[1].clazz >= 0)
                	{
                    	loadNpcAvatar(0, MOLHero.roleBodyResIds[0][othersDamageInfoItems[1].clazz]);
                	}
			}
		}
	}

	/// <summary>
	/// Sends an empty info request; the reply is handled by onWorldBossInfoResponse.
	/// </summary>
	private void requestWorldBossInfo()
	{
		WorldBossInfoRequest request = new WorldBossInfoRequest();
		
		Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request,
                                        Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<WorldBossInfoRequest>(null));
	}
	
	/// <summary>
	/// Marks the slot as loading and requests the model plus six clips for one list player into
	/// that slot's transform. Only the run clip drives the entry tween, through
	/// onNpcUIAvatarAnimationLoaded.
	/// </summary>
	void loadNpcAvatar(int nIndex, int resId)
    {
        MobResourceConf.Info info = Util.confMan.mobResourceConf.getInfoById(resId);
        
        animationProcess[nIndex] = 1;
        
        Util.resMan.loadResource("prefabs/characters/" + info.filename, info.objectName, typeof(MOLMob), 0
            , new ResourceMan.LoadingCallback(Util.onUIAvatarLoaded), npcAvatarTr[nIndex], "Small", false, false);
        Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "idle1", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onNpcUIAvatarAnimationLoaded), npcAvatarTr[nIndex], "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "attack1", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onNpcUIAvatarAnimationLoaded), npcAvatarTr[nIndex], "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "attack2", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onNpcUIAvatarAnimationLoaded), npcAvatarTr[nIndex], "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "attack3", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onNpcUIAvatarAnimationLoaded), npcAvatarTr[nIndex], "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "wound", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onNpcUIAvatarAnimationLoaded), npcAvatarTr[nIndex], "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "run", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onNpcUIAvatarAnimationLoaded), npcAvatarTr[nIndex], "Small", false, false);
    }
    
    /// <summary>
    /// Loads the local hero's model and four clips under selfAvatarTr; the run clip's arrival
    /// starts the self entry tween.
    /// </summary>
    void loadSelfAvatar()
    {
        MobResourceConf.Info info = Util.confMan.mobResourceConf.getInfoById(Util.gameMan.hero.getBodyResId());
        
        Util.resMan.loadResource("prefabs/characters/" + info.filename, info.objectName, typeof(MOLMob), 0
            , new ResourceMan.LoadingCallback(Util.onUIAvatarLoaded), selfAvatarTr, "Small", false, false);
        Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "idle1", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onSelfUIAvatarAnimationLoaded), selfAvatarTr, "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "death", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onSelfUIAvatarAnimationLoaded), selfAvatarTr, "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "win", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onSelfUIAvatarAnimationLoaded), selfAvatarTr, "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "run", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onSelfUIAvatarAnimationLoaded), selfAvatarTr, "Small", false, false);
    }
    
    /// <summary>
    /// Records the boss resource id, then loads the boss model and clips; idle3 is the clip that
    /// starts the boss entry tween.
    /// </summary>
    void loadBossAvatar(int resId)
    {
        if(testID > 0)
        {
            resId = testID;
        }
        
        MobResourceConf.Info info = Util.confMan.mobResourceConf.getInfoById(resId);
        saveResId = resId;
        
        Util.resMan.loadResource("prefabs/characters/" + info.filename, info.objectName, typeof(MOLMob), 0
            , new ResourceMan.LoadingCallback(Util.onUIAvatarLoaded), bossAvatarTr, "Small", false, false);
        Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "idle1", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onUIBossAvatarAnimationLoaded), bossAvatarTr, "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "attack1", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onUIBossAvatarAnimationLoaded), bossAvatarTr, "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "attack1", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onUIBossAvatarAnimationLoaded), bossAvatarTr, "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "attack2", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onUIBossAvatarAnimationLoaded), bossAvatarTr, "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "attack3", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onUIBossAvatarAnimationLoaded), bossAvatarTr, "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "wound", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onUIBossAvatarAnimationLoaded), bossAvatarTr, "Small", false, false);
		Util.resMan.loadResource("prefabs/animations/" + info.animFilename, "idle3", typeof(AnimationClip), 0
            , new ResourceMan.LoadingCallback(onUIBossAvatarAnimationLoaded), bossAvatarTr, "Small", false, false);
    }
    
    /// <summary>
    /// Each finished clip is first handed to the shared avatar handler; the avatar's first child
    /// then has its collider turned off, and the run clip also starts the self run-in tween and
    /// sets flag 5.
    /// </summary>
    public void onSelfUIAvatarAnimationLoaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error)
    {
        // Only the final callback (progress at 1) is handled; partial progress reports are
        // ignored.
        if(progress >= 1.0f)
        {
            AnimationClip clip = asset as AnimationClip;
            if(clip != null)
            {
                Util.onUIAvatarAnimationLoaded(assetBundle, asset, url, objectName, type, version, userData, resGroup, progress, error);
                
                Transform tr = userData as Transform;
                if(tr != null)
                {
                    Transform character = tr.GetChild(0);
                    character.collider.enabled = false;
                    if(clip.name == "run")
                    {
                        tr.GetComponentInChildren<Animation>().CrossFade("run", 0.3f);
                        
                        // onBtnBossClicked replaces this finish callback with onSelfFightBoss,
                        // which puts this one back, so the same tween serves both entry and fight
                        // runs.
                        SelfTween.SetOnFinished(onSelfAnimationFinished);
                        
                        SelfTween.ResetToBeginning();
                        SelfTween.PlayForward();
                        
                        loadResFlag[5] = true;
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
	/// When a list player's run clip arrives, the slot starts running and its TweenPosition is
	/// aimed at a fixed spot near the boss for its slot index, starting off screen below and to the
	/// left. The slot's flag is set and loadModelSumCount is raised to that index.
	/// </summary>
	public void onNpcUIAvatarAnimationLoaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error)
    {
        if(progress >= 1.0f)
        {
            AnimationClip clip = asset as AnimationClip;
            if(clip != null)
            {
                Util.onUIAvatarAnimationLoaded(assetBundle, asset, url, objectName, type, version, userData, resGroup, progress, error);
                
                Transform tr = userData as Transform;
                if(tr != null)
                {
                    Transform character = tr.GetChild(0);
                    character.collider.enabled = false;
                    if(clip.name == "run")
                    {
                        tr.GetComponentInChildren<Animation>().Stop();
                        tr.GetComponentInChildren<Animation>().PlayQueued("run");
						tr.GetComponent<TweenPosition>().SetOnFinished(onNPCAnimationFinished);
						// Every slot still in state 1 is given its path on the transform that just
						// loaded.
						for(int i = 0; i < 5; ++i)
						{
							if(animationProcess[i] == 1)
							{
					            switch(i)
					            {
						            case 0:
	                                    tr.GetComponent<TweenPosition>().from = new Vector3(-1000.0f,-800.0f,-200.0f);
										tr.GetComponent<TweenPosition>().to = new Vector3(-170.0f, -80.0f, -200.0f);
										tr.GetComponent<TweenPosition>().PlayForward();
										
										loadResFlag[i] = true;
										if(loadModelSumCount < i)
											loadModelSumCount = i;
						            break;
						            case 1:
	                                    tr.GetComponent<TweenPosition>().from = new Vector3(-1000.0f,-1350.0f,-200.0f);
										tr.GetComponent<TweenPosition>().to = new Vector3(-50.0f, -135.0f, -200.0f);
										tr.GetComponent<TweenPosition>().PlayForward();
										
										loadResFlag[i] = true;
										if(loadModelSumCount < i)
											loadModelSumCount = i;
						            break;
						            case 2:
	                                    tr.GetComponent<TweenPosition>().from = new Vector3(-1000.0f,-2000.0f,-200.0f);
										tr.GetComponent<TweenPosition>().to = new Vector3(-60.0f, -200.0f, -200.0f);
										tr.GetComponent<TweenPosition>().PlayForward();
										
										loadResFlag[i] = true;
										if(loadModelSumCount < i)
											loadModelSumCount = i;
						            break;
						            case 3:
	                                    tr.GetComponent<TweenPosition>().from = new Vector3(-1000.0f,-1200.0f,-200.0f);
										tr.GetComponent<TweenPosition>().to = new Vector3(-120.0f, -120.0f, -200.0f);
										tr.GetComponent<TweenPosition>().PlayForward();
										
										loadResFlag[i] = true;
										if(loadModelSumCount < i)
											loadModelSumCount = i;
						            break;
						            case 4:
	                                    tr.GetComponent<TweenPosition>().from = new Vector3(-1000.0f,-1800.0f,-200.0f);
										tr.GetComponent<TweenPosition>().to = new Vector3(-7.0f, -180.0f, -200.0f);
										tr.GetComponent<TweenPosition>().PlayForward();
										
										loadResFlag[i] = true;
										if(loadModelSumCount < i)
											loadModelSumCount = i;
						            break;
					            }
							}
						}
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
    /// When the boss idle3 clip arrives, the boss plays it and runs its entry tween; the tween's
    /// end calls onBossAnimationFinished, which starts the NPC attack loop.
    /// </summary>
    public void onUIBossAvatarAnimationLoaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error)
    {
        if(progress >= 1.0f)
        {
            AnimationClip clip = asset as AnimationClip;
            if(clip != null)
            {
                Util.onUIAvatarAnimationLoaded(assetBundle, asset, url, objectName, type, version, userData, resGroup, progress, error);
                
                Transform tr = userData as Transform;
                if(tr != null)
                {
                    Transform character = tr.GetChild(0);
                    character.collider.enabled = false;
                    if(clip.name == "idle3")
                    {
                        // AlwaysAnimate keeps the boss clips playing even when its renderers are
                        // culled off screen.
                        bossAvatarTr.GetComponentInChildren<Animation>().cullingType = AnimationCullingType.AlwaysAnimate;
						bossAvatarTr.GetComponentInChildren<Animation>().Stop();
                        bossAvatarTr.GetComponentInChildren<Animation>().PlayQueued("idle3");
						BossTween.SetOnFinished(onBossAnimationFinished);
						
						BossTween.ResetToBeginning();
                        BossTween.PlayForward();
						
						loadResFlag[6] = true;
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
	/// Shows the buff button only when the hero holds the buff, restarts its scale pulse and writes
	/// ten percent per stack, e.g. 3 stacks read "+30%" with "3" on the icon.
	/// </summary>
	private void refreshBuff()
	{
		HeroBuffInfo buff = Util.gameMan.hero.getBuffByCode(10000000);
		if(buff != null)
		{
			buffBtn.CachedGo.SetActive(true);
			
			buffBtn.GetComponentInChildren<TweenScale>().ResetToBeginning();
			buffBtn.GetComponentInChildren<TweenScale>().PlayForward();
			
			UILabel[] labs = buffBtn.GetComponentsInChildren<UILabel>();
			labs[0].text = string.Format(Util._("Damage [88FF88]+{0:0}%[-]"), buff.Count * 10);
			labs[1].text = string.Format(Util._("Damage [88FF88]+{0:0}%[-]"), buff.Count * 10);
			
			buffBtn.txtLayers[0].text = buff.Count.ToString(); 
		}
		else
		{
			buffBtn.CachedGo.SetActive(false);
		}
	}
	
	/// <summary>
	/// Called when a slot's entry tween ends: every slot in state 1 goes idle and moves to state 2,
	/// then the first empty slot loads the next list player, so players arrive one after another.
	/// </summary>
	public void onNPCAnimationFinished()
    {
		for(int i = 0; i < 5; ++i)
		{
			if(animationProcess[i] == 1)
			{
				npcAvatarTr[i].GetComponentInChildren<Animation>().Stop();
				npcAvatarTr[i].GetComponentInChildren<Animation>().PlayQueued("idle1");
				
				if(animationProcess[i] != 0 || animationProcess[i] != 5)
					animationProcess[i] = 2;
			}
		}
		
		int nextPos = 0;
		for(int i = 0; i < 5; ++i)
		{
			if(animationProcess[i] == 0)
            {
				// Slots below nMovePos read the same list index; slots at or above it read one
				// further to skip the local hero. E.g. with nMovePos 1, slot 1 reads entry 2; with
				// nMovePos 5 nothing is skipped.
				if(i < nMovePos)
				{
					nextPos = i;
				}
				else
				{
					// With nMovePos at or below 4, slot 4 reads entry 5, so the damage list then
					// needs at least six entries.
					nextPos = i+1;
				}
				
	            // A negative clazz skips the entry and the search moves to the next empty slot.
	            if(othersDamageInfoItems[nextPos].clazz >= 0)
	            {
					if(othersDamageInfoItems[nextPos].nameLab.text != Util.gameMan.hero.roleName)
					{
                    	loadNpcAvatar(i, MOLHero.roleBodyResIds[0][othersDamageInfoItems[nextPos].clazz]);
						break;
					}
					else
					{
						// If the entry is the local hero, later slots shift past it and the search
						// continues without loading anything for this slot.
						nMovePos = nextPos;
					}
	            }
			}
		}
    }
	
	/// <summary>
	/// Ends a knock-back: slots whose reverse tween has finished become empty again, which lets
	/// playBossAnimation restart the chain once all five are empty.
	/// </summary>
	public void onNpcAnimationReverseFinished()
	{
		for(int i = 0; i < 5; ++i)
		{
			if(animationProcess[i] == 5)
			{
				animationProcess[i] = 0;
			}
		}
	}
	
	/// <summary>
	/// Ends the boss entry: the boss goes idle and the per-tick attack loop is switched on.
	/// </summary>
	public void onBossAnimationFinished()
    {
		bossAvatarTr.GetComponentInChildren<Animation>().Stop();
        bossAvatarTr.GetComponentInChildren<Animation>().PlayQueued("idle1");
		isPlayBoss = true;
    }
	
	/// <summary>
	/// Ends the self entry run: the avatar settles into idle or the death pose depending on the
	/// countdown, then the first list player starts running in. nMovePos records whether the hero
	/// was first in the list.
	/// </summary>
	public void onSelfAnimationFinished()
    {
		if(rebornTime <= 0)
        {
			selfAvatarTr.GetComponentInChildren<Animation>().CrossFade("idle1", 0.3f);
        }
		else
		{
			selfAvatarTr.GetComponentInChildren<Animation>().CrossFade("death", 0.3f);
		}
		
		if(othersDamageInfoItems[0].clazz >= 0 && othersDamageInfoItems[0].nameLab.text != Util.gameMan.hero.roleName)
        {
            loadNpcAvatar(0, MOLHero.roleBodyResIds[0][othersDamageInfoItems[0].clazz]);
			nMovePos = 5;
        }
        else if(othersDamageInfoItems[1].clazz >= 0)
        {
            loadNpcAvatar(0, MOLHero.roleBodyResIds[0][othersDamageInfoItems[1].clazz]);
			nMovePos = 1;
        }
    }
	
	/// <summary>
	/// Runs when the boss-click tween ends: it restores the normal finish callback, then sends the
	/// fight request unless another world boss operation is pending or the hero is still waiting
	/// for reborn.
	/// </summary>
	public void onSelfFightBoss()
	{	
		SelfTween.from = new Vector3(-1000.0f,-1000.0f,-200.0f);
        
		SelfTween.from = new Vector3(-320.0f, -172.0f, -200.0f);
		SelfTween.SetOnFinished(onSelfAnimationFinished);
		
		if(Util.gameMan.isDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION))
			return;
		
		if(rebornTime > 0)
		{
			Util.nguiExtraMan.uiNotice.showNotice(Util._("You are dead. Please waiting for reborn"), Color.clear, Color.clear);
			return;
		}
		
		WorldBossFightRequest request = new WorldBossFightRequest();
		
		Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request,
                                        Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<WorldBossFightRequest>(null));
		// Blocks further world boss operations for 5 s, and disarming autoFightTime stops
		// fixedUpdate from starting another fight while this one is pending.
		Util.gameMan.setDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION, 5.0f);
		autoFightTime = float.MaxValue;
	}
	
	/// <summary>
	/// Knocks back every slot that is arrived, attacking or being answered: it plays wound and
	/// reverses its tween toward an off-screen start chosen by slot parity, and
	/// onNpcAnimationReverseFinished then empties the slot. It also shakes the background and plays
	/// the effect.
	/// </summary>
	public void bossOnAttack()
	{	
		for(int i = 0; i < 5; ++i)
		{
			if(npcAvatarTr[i].GetComponentInChildren<Animation>() != null && animationProcess[i] >= 2 && animationProcess[i] <= 4)
			{
				npcAvatarTr[i].GetComponentInChildren<Animation>().Stop();
			    npcAvatarTr[i].GetComponentInChildren<Animation>().PlayQueued("wound");
				npcAvatarTr[i].GetComponent<TweenPosition>().SetOnFinished(onNpcAnimationReverseFinished);
				
				if(i%2 == 0)
				{
					npcAvatarTr[i].GetComponent<TweenPosition>().from = new Vector3(-1000.0f,250.0f,-770.0f);
				}
				else
				{
					npcAvatarTr[i].GetComponent<TweenPosition>().from = new Vector3(-1000.0f,-250.0f,-770.0f);
				}
				
				npcAvatarTr[i].GetComponent<TweenPosition>().PlayReverse();
				
				animationProcess[i] = 5;
			}
		}
		
		shockBackground.ResetToBeginning();
		shockBackground.PlayForward();
		shockEffect.Play();
	}

	void onBtnCloseClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.destroyWidget(this);
	}

	/// <summary>
	/// While the reborn countdown runs this is the paid reborn button; afterwards it works as the
	/// challenge button.
	/// </summary>
	void onBtnRebornClicked(NGUIExtraControl sender)
	{
		if(rebornTime > 0)
		{
			if(Util.gameMan.isDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION))
				return;

			// Too few coins opens the coin shortage flow instead of a request; the panel it hands
			// over gets its VIP button turned off.
			if(Util.gameMan.tokens.values[0] < REBORN_PRICE)
			{
				Util.gameMan.tokens.onNoMoreGoldCoins((w)=>{
					(w as RechargePanel).setVipBtn(false);	
				});
				return;
			}

			// The request goes out only from the prompt's confirm callback; the string key is
			// passed so the prompt's notice can be managed under that name.
			Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("Pay {0} Gold Coins to reborn."), REBORN_PRICE), false, true, Color.clear, Color.clear, (userData)=>{
				WorldBossRebornRequest request = new WorldBossRebornRequest();

				Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request,
				                         Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<WorldBossRebornRequest>(null));
				Util.gameMan.setDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION, 5.0f);
			}, null, null, null, null, null, "enable_world_boss_reborn_pay_notice");
		}
		else
		{
			onBtnBossClicked(sender);
		}
	}

	/// <summary>
	/// Checks the pending operation, the price and the configured maximum stack before asking to
	/// confirm a buff purchase.
	/// </summary>
	void onBtnAddBuffClicked(NGUIExtraControl sender)
	{
		if(Util.gameMan.isDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION))
			return;

		if(Util.gameMan.tokens.values[0] < BUFF_PRICE)
		{
			Util.gameMan.tokens.onNoMoreGoldCoins((w)=>{
				(w as RechargePanel).setVipBtn(false);	
			});
			return;
		}

		HeroBuffInfo buff = Util.gameMan.hero.getBuffByCode(10000000);
		FightBuffConf.Info fightBuffInfo = Util.confMan.fightBuffConf.getInfoById(10000000);

		if(buff != null && buff.Count >= fightBuffInfo.maxStack)
		{
			Util.nguiExtraMan.uiNotice.showNotice(Util._("The world boss buff reached max layers"), Color.clear, Color.clear);
			return;
		}

		Util.nguiExtraMan.uiNotice.showPrompt(Util._("Gold Coins to add buff."), false, true, Color.clear, Color.clear, (userData)=>{
			WorldBossAddBuffRequest request = new WorldBossAddBuffRequest();
			
			Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request,
			                         Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<WorldBossAddBuffRequest>(null));
			Util.gameMan.setDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION, 5.0f);
		}, null, null, null, null, null, "enable_world_boss_add_buff_pay_notice");
	}

	/// <summary>
	/// Toggles the damage list between collapsed and expanded; while a tween is running, further
	/// clicks are ignored because expandTween is not null.
	/// </summary>
	void onBtnExpandClicked(NGUIExtraControl sender)
	{
		if(expandTween == null)
		{
			if(!isExpanded)
			{
				expandTween = new GoTweenFlow(new GoTweenCollectionConfig().onComplete((tween)=>{
					expandTween = null;
					isExpanded = true;
					expandBtn.frameSpr.transform.localScale = Vector3.one;
					expandBtn.frameSpr.transform.localPosition = new Vector3(0, 4, 0);
				}));
				expandTween.autoRemoveOnComplete = true;

				// All three tweens are inserted at time 0, so the background height, self row
				// position and clip region change together over 0.5 s.
				GoTween sprTween = Go.to(damageBGSpr, 0.5f, new GoTweenConfig().intProp("height", 286).setEaseType(GoEaseType.QuadInOut));
				GoTween posTween = Go.to(selfDamageTr, 0.5f, new GoTweenConfig().localPosition(new Vector3(200, -325, 0)).setEaseType(GoEaseType.QuadInOut));
				GoTween panelTween = Go.to(othersDamagePanel, 0.5f, new GoTweenConfig().vector4Prop("baseClipRegion", new Vector4(0, -116, 332, 246)).setEaseType(GoEaseType.QuadInOut));

				expandTween.insert(0, sprTween);
				expandTween.insert(0, posTween);
				expandTween.insert(0, panelTween);
				expandTween.playForward();
			}
			else
			{
				expandTween = new GoTweenFlow(new GoTweenCollectionConfig().onComplete((tween)=>{
					expandTween = null;
					isExpanded = false;
					// The button frame is flipped vertically while collapsed and set back to
					// normal scale when expanded.
					expandBtn.frameSpr.transform.localScale = new Vector3(1, -1, 1);
					expandBtn.frameSpr.transform.localPosition = Vector3.zero;
				}));
				expandTween.autoRemoveOnComplete = true;
				
				GoTween sprTween = Go.to(damageBGSpr, 0.5f, new GoTweenConfig().intProp("height", 112).setEaseType(GoEaseType.QuadInOut));
				GoTween posTween = Go.to(selfDamageTr, 0.5f, new GoTweenConfig().localPosition(new Vector3(200, -154, 0)).setEaseType(GoEaseType.QuadInOut));
				GoTween panelTween = Go.to(othersDamagePanel, 0.5f, new GoTweenConfig().vector4Prop("baseClipRegion", new Vector4(0, -32, 332, 78)).setEaseType(GoEaseType.QuadInOut));
				
				expandTween.insert(0, sprTween);
				expandTween.insert(0, posTween);
				expandTween.insert(0, panelTween);
				expandTween.playForward();
			}
		}
	}

	/// <summary>
	/// Starts a fight attempt by running the self avatar 1 s toward the boss; the fight request is
	/// sent by onSelfFightBoss when the run ends. Nothing happens while the avatar is in its death
	/// state.
	/// </summary>
	void onBtnBossClicked(NGUIExtraControl sender)
	{
		if(isSelfDeath)
		{
			isFightBoss = true;
			
			SelfTween.from = new Vector3(-320.0f, -172.0f, -200.0f);
			SelfTween.to = new Vector3(-42.0f, -93.0f, -200.0f);
			SelfTween.duration = 1f;
			SelfTween.SetOnFinished(onSelfFightBoss);
			SelfTween.ResetToBeginning();
            SelfTween.PlayForward();
			
			selfAvatarTr.GetComponentInChildren<Animation>().CrossFade("run", 0.3f);
			
			isClickedBoss = false;
		}
	}

	/// <summary>
	/// Enabling auto reborn is refused while an operation is pending or coins are short, and the
	/// saved flag is set only if the prompt is confirmed; the other callback given to the prompt
	/// just turns the toggle back off.
	/// </summary>
	void onTogAutoRebornClicked(NGUIExtraControl sender)
	{
		UIToggle toggle = sender.GetComponent<UIToggle>();

		if(toggle.value)
		{
			if(Util.gameMan.isDoing(GameMan.DoingThing.WORLD_BOSS_OPERATION))
			{
				Util.gameMan.player.IsWorldBossAutoReborn = false;
				toggle.value = false;
				return;
			}
			
			if(Util.gameMan.tokens.values[0] < REBORN_PRICE)
			{
				Util.gameMan.player.IsWorldBossAutoReborn = false;
				toggle.value = false;

				Util.gameMan.tokens.onNoMoreGoldCoins((w)=>{
					(w as RechargePanel).setVipBtn(false);	
				});
				return;
			}

			Util.nguiExtraMan.uiNotice.showPrompt(string.Format(Util._("Auto reborn will pay {0} Gold Coins every time."), REBORN_PRICE), false, true, Color.clear, Color.clear, (userData)=>{
				Util.gameMan.player.IsWorldBossAutoReborn = true;
			}, null, null,  null, (userData)=>{
				toggle.value = false;
			}, null, "enable_world_boss_reborn_pay_notice");
		}
		else
		{
			Util.gameMan.player.IsWorldBossAutoReborn = false;
		}
	}

	/// <summary>
	/// Saves the choice and, when on, arms auto fight 3 s from now; turning it off disarms it.
	/// </summary>
	void onTogAutoFightStateChanged(NGUIExtraControl sender, bool state)
	{
		Util.gameMan.player.IsWorldBossAutoFight = state;

		autoGo.SetActive(state);

		autoFightTime = (state) ? (Time.realtimeSinceStartup + 3.0f) : float.MaxValue;
	}
	
	protected override void initialize()
	{
		base.initialize();
		registerNetworkMessage();
	}

	/// <summary>
	/// Callbacks are removed before the base teardown runs.
	/// </summary>
	protected override void terminate()
	{
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage()
	{
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_INFO_RES, this.onWorldBossInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<WorldBossInfoResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_ADD_BUFF_RES, this.onWorldBossAddBuffResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<WorldBossAddBuffResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_FIGHT_RES, this.onWorldBossFightResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<WorldBossFightResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_END_NTF, this.onWorldBossEndNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<WorldBossEndNotify>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_REBORN_RES, this.onWorldBossRebornResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<WorldBossRebornResponse>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		// Nothing is removed when the game or message manager is already gone.
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_INFO_RES, this.onWorldBossInfoResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<WorldBossInfoResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_ADD_BUFF_RES, this.onWorldBossAddBuffResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<WorldBossAddBuffResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_FIGHT_RES, this.onWorldBossFightResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<WorldBossFightResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_END_NTF, this.onWorldBossEndNotify, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<WorldBossEndNotify>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.WORLD_BOSS_REBORN_RES, this.onWorldBossRebornResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<WorldBossRebornResponse>().deserialize, true);
	}

	/// <summary>
	/// Applies an OK info reply to the labels, HP bar and countdown, loads the boss once, triggers
	/// auto reborn and auto fight when enabled, and schedules the next poll; an ended boss closes
	/// the panel.
	/// </summary>
	private bool onWorldBossInfoResponse(byte majorId, int minorId, object msg)
	{
		WorldBossInfoResponse response = msg as WorldBossInfoResponse;

		if(response != null)
		{
			if(response.ErrorCode == WorldBossInfoErrorCode.OK)
			{
				SceneWorldBossConf.Info info = Util.confMan.sceneWorldBossConf.getInfoById(response.WorldBossCode);
				MobHeroConf.Info mobHeroInfo = Util.confMan.mobHeroConf.getInfoById(info.heroId);
				Util.resMan.loadResource("prefabs/icons/" + mobHeroInfo.iconFilename, mobHeroInfo.iconFilename.Replace(".unity3d", string.Empty), typeof(UIAtlas), 0
				                         , new ResourceMan.LoadingCallback(Util.onUISpriteLoaded), new Util.UISpriteLoadedUserData(bossSpr, mobHeroInfo.iconSpriteName), "Icon", false, false);

				// Loads the boss model only when none is attached yet, so the repeated polls don't
				// load it again.
				if(bossAvatarTr.childCount == 0)
				{
					loadBossAvatar(mobHeroInfo.resId);
				}

				nameLab.text = mobHeroInfo.name;
				hpLab.text = string.Format("{0}/{1}", response.RemainingHP, response.MaxHP);
				// E.g. 2500 of 10000 HP sets the slider to 0.25.
				hpSld.value = (float)response.RemainingHP / (float)response.MaxHP;
				rebornTime = response.RebornTime;

				rebornGo.SetActive(rebornTime > 0);

				// Auto reborn sends the paid reborn request directly, without a prompt or a
				// pending-operation mark.
				if(rebornTime > 0 && Util.gameMan.player.IsWorldBossAutoReborn)
				{
					WorldBossRebornRequest request = new WorldBossRebornRequest();
					
					Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request,
					                         Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<WorldBossRebornRequest>(null));
				}

				if(Util.gameMan.player.IsWorldBossAutoFight)
				{
					autoGo.SetActive(true);
					// Auto fight waits for the reborn countdown plus 3 s, e.g. 4000 ms left arms
					// it 7 s from now.
					autoFightTime = rebornTime <= 0 ? (Time.realtimeSinceStartup + 3.0f) : (Time.realtimeSinceStartup + rebornTime/1000.0f + 3.0f);
				}

				nextRequestInfoTime = Time.realtimeSinceStartup + REQUEST_INFO_TIME;
			}
			else if(response.ErrorCode == WorldBossInfoErrorCode.IS_ENDED)
			{
				Util.nguiExtraMan.destroyWidget(this);
			}
		}
		else
		{
			Debug.LogError("Receive corrupted WorldBossInfoResponse.");
		}

		return true;
	}
	
	private bool onWorldBossAddBuffResponse(byte majorId, int minorId, object msg)
	{
		WorldBossAddBuffResponse response = msg as WorldBossAddBuffResponse;
		
		if(response != null)
		{
			if(response.ErrorCode == WorldBossAddBuffErrorCode.OK)
			{
				HeroBuffInfo buff = Util.gameMan.hero.getBuffByCode(10000000);
				// Animates the displayed value toward ten per stack and flags the win clip for
				// fixedUpdate.
				animBuff.setAnimTargetValue(buff.Count*10, 5);
				refreshBuff();
				isAddBuff = true;
			}
		}
		else
		{
			Debug.LogError("Receive corrupted WorldBossAddBuffResponse.");
		}
		
		return true;
	}
	
	private bool onWorldBossFightResponse(byte majorId, int minorId, object msg)
	{
		WorldBossFightResponse response = msg as WorldBossFightResponse;
		
		if(response != null)
		{
			if(response.ErrorCode == WorldBossFightErrorCode.OK)
			{
				isFightBoss = false;
				// An accepted fight closes this panel and opens the worldboss panel by its path.
				Util.nguiExtraMan.destroyWidget(this);
				Util.nguiExtraMan.delayShowWidget("UI/panel_worldboss", "panel_worldboss", null, null, 0);
			}
		}
		else
		{
			Debug.LogError("Receive corrupted WorldBossFightResponse.");
		}
		
		return true;
	}
	
	private bool onWorldBossEndNotify(byte majorId, int minorId, object msg)
	{
		WorldBossEndNotify notify = msg as WorldBossEndNotify;
		
		if(notify != null)
		{
			Util.nguiExtraMan.destroyWidget(this);
		}
		else
		{
			Debug.LogError("Receive corrupted WorldBossEndNotify.");
		}
		
		return true;
	}

	private bool onWorldBossRebornResponse(byte majorId, int minorId, object msg)
	{
		WorldBossRebornResponse response = msg as WorldBossRebornResponse;
		
		if(response != null)
		{
			if(response.ErrorCode == WorldBossRebornErrorCode.OK)
			{
				// Zero sends the next elapsed tick into the countdown-ended branch of fixedUpdate,
				// which resets the button and avatar to idle.
				rebornTime = 0;
				if(Util.gameMan.player.IsWorldBossAutoFight)
				{
					autoFightTime = Time.realtimeSinceStartup+3.0f;
				}
			}

			// Running out of coins during reborn turns auto reborn off both on the toggle and in
			// the saved setting.
			if(response.ErrorCode == WorldBossRebornErrorCode.NO_MORE_GOLD_COINS)
			{
				UIToggle toggle = ctrlAutoReborn.GetComponent<UIToggle>();
				toggle.value = false;
				Util.gameMan.player.IsWorldBossAutoReborn = false;
			}
		}
		else
		{
			Debug.LogError("Receive corrupted WorldBossRebornResponse.");
		}
		
		return true;
	}
}
