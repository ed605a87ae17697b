/*
 * Runs a character-creation screen with three class choices, a name field and a create button.
 * Picking a class swaps the highlighted portrait tweens, fills in a random name and plays
 * roleAnimation in reverse. The next onAnimationFinished call then replaces the model under
 * avatarTr by loading its prefab, animations and audio. The animation loader plays roleAnimation
 * forward again, and the finish after that enables the create button. isChangeRoleFlag tells
 * onAnimationFinished and onBackgroundFinished which half of that cycle they are in. Create sends
 * a create-role request; a successful response sends an enter-game request and destroys this
 * widget.
 */
using UnityEngine;

public sealed class CreateRole2Panel : NGUIExtraWidget
{
    public NGUIExtraButton createBtn;
    public NGUIExtraButton warriorBtn;
    public NGUIExtraButton mageBtn;
    public NGUIExtraButton rangerBtn;
    public NGUIExtraButton randonName;
    public UIInput roleNameTxt;
    public UILabel clazzDescLab;
    public Transform avatarTr;
    public TweenPosition garenTween;
    public TweenScale garenTweenScale;
    public TweenPosition ryzeTween;
    public TweenScale ryzeTweenScale;
    public TweenPosition ashTween;
    public TweenScale ashTweenScale;
    public TweenPosition roleAnimation;
    public UILabel garenLab;
    public UILabel ryzeLab;
    public UILabel ashLab;
    public TweenAlpha roleDescTweenAlpha;
    public TweenPosition backgroundAnimation;
    public ParticleSystem shockEffect;
    public Transform mobGuideTr;
    public Transform avatarGuideTr;
    public Transform mobAnimTr;
    public Transform avatarMobTr;
    public TweenAlpha mobSayTweenAlpha;
    public UILabel mobSayLab;
    public GameObject callEffect;
    public TweenPosition roleSelectList;
    public TweenAlpha ashAlpha;
    public TweenAlpha garenAlpha;
    public TweenAlpha ryzeAlpha;

    /// <summary>
    /// Holds the enum's default value until a class button is clicked. It picks the body resource
    /// id, the name list, the shown label, the description and the guide's reaction.
    /// </summary>
    private MOLHero.Clazz selectedClazz;
    /// <summary>
    /// True while the avatar model is being swapped out. onAnimationFinished reloads the model
    /// while it is set, and finishes the reveal once onUIAvatarAnimationLoaded has cleared it.
    /// </summary>
    private bool isChangeRoleFlag = true;
    /// <summary>
    /// Read only by the WARRIOR branch of updateClazzDesc. The first warrior update plays
    /// roleAnimation forward instead of in reverse and skips touching the guide model.
    /// </summary>
    private bool isInitFlag = true;
    /// <summary>
    /// Set once a new model is in place. onDescAnimationFinished swaps the description text only
    /// while it is set, and then clears it.
    /// </summary>
    private bool isChangeRoleDescFlag = false;
    /// <summary>
    /// Filled by updateClazzDesc and read by onAnimationFinished to build the three load paths.
    /// While it is null, no reload happens.
    /// </summary>
    private MobResourceConf.Info mobResInfo;
    /// <summary>
    /// Blocks repeat create requests. Only failure responses clear it.
    /// </summary>
    private bool isRoleCreated = false;

    protected override void starting()
    {
        base.starting();
        // Starts the guide model loading. The guide must finish loading before updateClazzDesc
        // switches away from the first class, because those branches use mobGuideTr.
        loadGuideModel();
        this.ashAlpha.gameObject.SetActive(false);
        this.ryzeAlpha.gameObject.SetActive(false);
        this.garenAlpha.gameObject.SetActive(true);

        this.roleSelectList.ResetToBeginning();
        this.roleSelectList.PlayForward();

        // All three portrait tweens start reversed. onSelectListFinished later plays garen's
        // forward.
        this.garenTween.ResetToBeginning();
        this.garenTween.PlayReverse();
        this.ryzeTween.ResetToBeginning();
        this.ryzeTween.PlayReverse();
        this.ashTween.ResetToBeginning();
        this.ashTween.PlayReverse();

        this.garenTweenScale.ResetToBeginning();
        this.garenTweenScale.PlayReverse();
        this.ryzeTweenScale.ResetToBeginning();
        this.ryzeTweenScale.PlayReverse();
        this.ashTweenScale.ResetToBeginning();
        this.ashTweenScale.PlayReverse();

        // Each name is a random first name joined to a random last name from list 0. Random.Next
        // excludes its upper bound, so both indexes are in range, but both lists must be
        // non-empty.
        var rn = MoeOfLegends.Util.randNameMan;
        var rand = new System.Random();
        var idx0 = rand.Next(0, rn.randNameConf.fullNames[0].firstNames.Length);
        var idx1 = rand.Next(0, rn.randNameConf.fullNames[0].lastNames.Length);
        this.roleNameTxt.value = rn.randNameConf.fullNames[0].firstNames[idx0] + rn.randNameConf.fullNames[0].lastNames[idx1];

        updateClazzDesc();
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

    private void loadGuideModel()
    {
        // This local hides the mobResInfo field, so the field is not set here.
        var mobResInfo = MoeOfLegends.Util.confMan.mobResourceConf.getInfoById(30000007);
        MoeOfLegends.Util.resMan.loadResource("prefabs/characters/" + mobResInfo.filename, mobResInfo.objectName, typeof(MOLMob), 0, MoeOfLegends.Util.onUIAvatarLoaded, avatarGuideTr, "Small", false, false);
        // The animation bundle gets avatarGuideTr as userData, so the callback can find the model
        // loaded by the line above as its first child.
        MoeOfLegends.Util.resMan.loadResource("prefabs/animations/" + mobResInfo.animFilename, "idle1", typeof(AnimationClip), 0, onUIAvatarGuideAnimationLoaded, avatarGuideTr, "Small", false, false);
    }

    /// <summary>
    /// Acts only once progress reaches 1. userData must be the guide root that already holds the
    /// model.
    /// </summary>
    public void onUIAvatarGuideAnimationLoaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error)
    {
        if (progress >= 1f)
        {
            var uiAvatar = userData as Transform;
            if (uiAvatar != null && uiAvatar.gameObject)
            {
                var animationClip = asset as AnimationClip;
                if (animationClip != null)
                {
                    // mobGuideTr is assigned here. updateClazzDesc and onBackgroundFinished both
                    // depend on it.
                    this.mobGuideTr = uiAvatar.GetChild(0);

                    // Every AnimationClip in the bundle is added under its own name. The later
                    // named plays ("shy", "but", "worship") find clips added here or already on
                    // the model.
                    var assets = assetBundle.LoadAll();
                    for (int i = 0; i < assets.Length; ++i)
                    {
                        var asset2 = assets[i] as AnimationClip;
                        if (asset2 != null)
                        {
                            this.mobGuideTr.animation.AddClip(asset2, asset2.name);
                        }
                    }

                    // The collider is turned off, so the guide model does not take clicks meant
                    // for the UI.
                    this.mobGuideTr.collider.enabled = false;
                    uiAvatar.gameObject.SetActive(true);
                    this.mobGuideTr.animation.Stop();
                    this.mobGuideTr.animation.Play("idle1");
                    this.callEffect.SetActive(true);
                }
                else
                {
                    Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
                }
            }
        }
    }

    /// <summary>
    /// Called for the selected-class model. It ignores userData and reads avatarTr directly,
    /// because onAnimationFinished passes null for this load.
    /// </summary>
    public void onUIAvatarAnimationLoaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error)
    {
        if (progress >= 1f && avatarTr != null && avatarTr.childCount > 0)
        {
            this.avatarTr.gameObject.SetActive(true);

            var uiAvatar = avatarTr.GetChild(0);
            var playMakerObject = avatarTr.GetComponent<PlayMakerObject>();
            // The FSM's "mobGo" variable is pointed at the new model, then the FSM is
            // reinitialized so its states act on that object.
            playMakerObject.PlayMakerFSM.Fsm.GetFsmGameObject("mobGo").Value = uiAvatar.gameObject;
            playMakerObject.PlayMakerFSM.Fsm.Reinitialize();

            var playRandomStateNames = new System.Collections.Generic.List<AnimationClip>();
            var assets = assetBundle.LoadAll();
            for (int i = 0; i < assets.Length; ++i)
            {
                var asset2 = assets[i] as AnimationClip;
                if (asset2 != null)
                {
                    // All three class branches apply the same name filter.
                    if (selectedClazz == MOLHero.Clazz.WARRIOR)
                    {
                        // Only these three clips are added. Any other clip already on the model
                        // is left out of the random pick below.
                        if (asset2.name == "win" || asset2.name == "idle2" || asset2.name == "death")
                        {
                            playRandomStateNames.Add(asset2);
                            uiAvatar.animation.AddClip(asset2, asset2.name);
                        }
                    }
                    else if (selectedClazz == MOLHero.Clazz.MAGE)
                    {
                        if (asset2.name == "win" || asset2.name == "idle2" || asset2.name == "death")
                        {
                            playRandomStateNames.Add(asset2);
                            uiAvatar.animation.AddClip(asset2, asset2.name);
                        }
                    }
                    else if (selectedClazz == MOLHero.Clazz.RANGER)
                    {
                        if (asset2.name == "win" || asset2.name == "idle2" || asset2.name == "death")
                        {
                            playRandomStateNames.Add(asset2);
                            uiAvatar.animation.AddClip(asset2, asset2.name);
                        }
                    }
                }
            }

            // Uses the first action of the "play random animation" state. If that action is
            // another type, the cast yields null and the authored arrays stay as they are.
            var playRandomAnimation = playMakerObject.PlayMakerFSM.Fsm.GetState("play random animation").Actions[0] as HutongGames.PlayMaker.Actions.PlayRandomAnimation;
            if (playRandomAnimation != null)
            {
                // Both arrays are sized to the added clips other than the "death" clip skipped
                // below, so every slot is filled.
                var randomCount = playRandomStateNames.FindAll(c => c.name != "death").Count;
                playRandomAnimation.animations = new HutongGames.PlayMaker.FsmString[randomCount];
                playRandomAnimation.weights = new HutongGames.PlayMaker.FsmFloat[randomCount];
                // Example: if the bundle yields win, death, idle2 in that order, randomCount is 2
                // and animations becomes [win, idle2]. Both weights are 1, so each clip has an
                // equal chance.
                var i = 0;
                var count = playRandomStateNames.Count;
                var j = 0;
                for (; i < count; ++i)
                {
                    if (playRandomStateNames[i].name != "death")
                    {
                        playRandomAnimation.animations[j] = new HutongGames.PlayMaker.FsmString();
                        playRandomAnimation.animations[j].UseVariable = false;
                        playRandomAnimation.animations[j].Value = playRandomStateNames[i].name;
                        playRandomAnimation.weights[j] = new HutongGames.PlayMaker.FsmFloat(1f);
                        ++j;
                    }
                }
            }

            // "start" is sent only after the clip list and arrays are filled.
            playMakerObject.PlayMakerFSM.SendEvent("start");
        }

        // These steps sit outside the completion check, so they run on every call the loader
        // makes. RANGER shows ryzeLab and MAGE shows ashLab.
        if (selectedClazz == MOLHero.Clazz.WARRIOR)
        {
            this.garenLab.gameObject.SetActive(true);
            this.ryzeLab.gameObject.SetActive(false);
            this.ashLab.gameObject.SetActive(false);
        }
        else if (selectedClazz == MOLHero.Clazz.RANGER)
        {
            this.garenLab.gameObject.SetActive(false);
            this.ryzeLab.gameObject.SetActive(true);
            this.ashLab.gameObject.SetActive(false);
        }
        else if (selectedClazz == MOLHero.Clazz.MAGE)
        {
            this.garenLab.gameObject.SetActive(false);
            this.ryzeLab.gameObject.SetActive(false);
            this.ashLab.gameObject.SetActive(true);
        }

        // roleAnimation plays forward with isChangeRoleFlag now false. Its next finish therefore
        // takes the else branch of onAnimationFinished and enables the create button.
        this.roleAnimation.ResetToBeginning();
        this.roleAnimation.PlayForward();
        isChangeRoleFlag = false;
        this.isChangeRoleDescFlag = true;
        // The description fades out after a half-second delay. onDescAnimationFinished then swaps
        // the text and fades it back in.
        this.roleDescTweenAlpha.delay = 0.5f;
        this.roleDescTweenAlpha.PlayReverse();
    }

    /// <summary>
    /// Static, so the avatar root arrives through userData, and the model must already be its first
    /// child.
    /// </summary>
    public static void onUIAvatarAudioLoaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error)
    {
        if (progress >= 1f)
        {
            var audioClip = asset as AudioClip;
            if (audioClip != null)
            {
                var uiAvatar = userData as Transform;
                if (uiAvatar != null && uiAvatar.gameObject && uiAvatar.childCount > 0)
                {
                    var playMakerObject = uiAvatar.GetComponent<PlayMakerObject>();
                    var mobTr = uiAvatar.GetChild(0);
                    // Adds an AudioSource to the model and keeps it silent until the FSM plays the
                    // clip.
                    mobTr.gameObject.AddComponent<AudioSource>();
                    mobTr.audio.playOnAwake = false;
                    // Depends on the "win" state's second action being an AudioPlay. The loaded
                    // clip becomes its one-shot clip.
                    var audioPlay = playMakerObject.PlayMakerFSM.Fsm.GetState("win").Actions[1] as HutongGames.PlayMaker.Actions.AudioPlay;
                    audioPlay.oneShotClip.Value = audioClip;
                }
            }
            else
            {
                Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
            }
        }
    }

    /// <summary>
    /// Looks up the body resource for the selected class, rolls a new name, and starts the swap
    /// cycle by setting isChangeRoleFlag and playing roleAnimation.
    /// </summary>
    private void updateClazzDesc()
    {
        // The class's integer value indexes row 0. For example, a class cast to 2 uses the third
        // id in that row.
        mobResInfo = MoeOfLegends.Util.confMan.mobResourceConf.getInfoById(MOLHero.roleBodyResIds[0][(int)selectedClazz]);

        switch (selectedClazz)
        {
            case MOLHero.Clazz.WARRIOR:
                var rn = MoeOfLegends.Util.randNameMan;
                var rand = new System.Random();
                var idx0 = rand.Next(0, rn.randNameConf.fullNames[0].firstNames.Length);
                var idx1 = rand.Next(0, rn.randNameConf.fullNames[0].lastNames.Length);
                this.roleNameTxt.value = rn.randNameConf.fullNames[0].firstNames[idx0] + rn.randNameConf.fullNames[0].lastNames[idx1];

                // First call, with no guide reaction yet: roleAnimation plays forward, and
                // isInitFlag is consumed.
                if (isInitFlag)
                {
                    isChangeRoleFlag = true;
                    this.roleAnimation.PlayForward();
                    isInitFlag = false;
                    this.callEffect.SetActive(true);
                }
                else
                {
                    // Create stays disabled until the swap cycle ends in the else branch of
                    // onAnimationFinished.
                    createBtn.Enable = false;
                    isChangeRoleFlag = true;
                    this.roleAnimation.PlayReverse();

                    // The guide returns to idle1 and shows callEffect while the swap runs.
                    // onBackgroundFinished later replaces idle1 with the class reaction.
                    this.mobGuideTr.animation.Stop();
                    this.mobGuideTr.animation.Play("idle1");
                    this.callEffect.SetActive(true);
                }
                break;

            case MOLHero.Clazz.MAGE:
                var rn2 = MoeOfLegends.Util.randNameMan;
                var rand2 = new System.Random();
                var idx2 = rand2.Next(0, rn2.randNameConf.fullNames[0].firstNames.Length);
                var idx3 = rand2.Next(0, rn2.randNameConf.fullNames[0].lastNames.Length);
                this.roleNameTxt.value = rn2.randNameConf.fullNames[0].firstNames[idx2] + rn2.randNameConf.fullNames[0].lastNames[idx3];

                createBtn.Enable = false;
                isChangeRoleFlag = true;
                this.roleAnimation.PlayReverse();

                this.mobGuideTr.animation.Stop();
                this.mobGuideTr.animation.Play("idle1");
                this.callEffect.SetActive(true);
                break;

            case MOLHero.Clazz.RANGER:
                var rn3 = MoeOfLegends.Util.randNameMan;
                var rand3 = new System.Random();
                // RANGER draws from name list 1, and the other classes draw from list 0.
                var idx4 = rand3.Next(0, rn3.randNameConf.fullNames[1].firstNames.Length);
                var idx5 = rand3.Next(0, rn3.randNameConf.fullNames[1].lastNames.Length);
                this.roleNameTxt.value = rn3.randNameConf.fullNames[1].firstNames[idx4] + rn3.randNameConf.fullNames[1].lastNames[idx5];

                createBtn.Enable = false;
                isChangeRoleFlag = true;
                this.roleAnimation.PlayReverse();

                this.mobGuideTr.animation.Stop();
                this.mobGuideTr.animation.Play("idle1");
                this.callEffect.SetActive(true);
                break;
        }
    }

    #region event handler
    /// <summary>
    /// Sends one create-role request per attempt. Both isRoleCreated and the CREATE_ROLE busy state
    /// are checked first.
    /// </summary>
    private void onBtnCreateClicked(NGUIExtraControl sender)
    {
        if (isRoleCreated)
        {
            return;
        }
        // An empty name only shows a notice. No request is sent and isRoleCreated stays false.
        if (string.IsNullOrEmpty(roleNameTxt.value))
        {
            MoeOfLegends.Util.nguiExtraMan.uiNotice.showNotice(MoeOfLegends.Util._("Please input your role name."), Color.clear, Color.clear);
        }
        else
        {
            if (MoeOfLegends.Util.gameMan.isDoing(GameMan.DoingThing.CREATE_ROLE))
            {
                return;
            }
            var request = new Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerCreateRoleRequest();
            request.ZoneId = MoeOfLegends.Util.srvMan.currentServerInfo.id;
            request.RoleName = roleNameTxt.value;
            // Sex is 1 only for RANGER and 0 for the other classes.
            request.Sex = selectedClazz == MOLHero.Clazz.RANGER ? 1 : 0;
            request.Clazz = (int)selectedClazz;
            request.SecondaryPassword = string.Empty;
            request.AdId = "TODO: adId";
            // Joins the device model and unique id with a bar, for example "ModelX|abc123".
            request.AdditionalData = string.Format("{0}|{1}", SystemInfo.deviceModel, SystemInfo.deviceUniqueIdentifier);
            MoeOfLegends.Util.gameMan.msgMan.send<Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerCreateRoleRequest>((byte)request.MajorId, (int)request.MinorId, request, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerCreateRoleRequest>(null));

            // Set right after sending. onPlayerCreateRoleResponse clears it again on every failure
            // code.
            isRoleCreated = true;
            MoeOfLegends.Util.gameMan.setDoing(GameMan.DoingThing.CREATE_ROLE, 5f);
        }
    }

    /// <summary>
    /// Clicking the class that is already selected does nothing, so no reload or new name happens.
    /// </summary>
    private void onBtnWarriorClicked(NGUIExtraControl sender)
    {
        if (selectedClazz != MOLHero.Clazz.WARRIOR)
        {
            ashAlpha.gameObject.SetActive(false);
            ryzeAlpha.gameObject.SetActive(false);
            garenAlpha.gameObject.SetActive(true);

            // The chosen portrait tweens forward while the other two tween back. The same pattern
            // repeats in the mage and ranger handlers.
            garenTween.PlayForward();
            garenTweenScale.PlayForward();
            ryzeTween.PlayReverse();
            ryzeTweenScale.PlayReverse();
            ashTween.PlayReverse();
            ashTweenScale.PlayReverse();

            selectedClazz = MOLHero.Clazz.WARRIOR;

            updateClazzDesc();
        }
    }

    private void onBtnMageClicked(NGUIExtraControl sender)
    {
        if (selectedClazz != MOLHero.Clazz.MAGE)
        {
            ashAlpha.gameObject.SetActive(true);
            ryzeAlpha.gameObject.SetActive(false);
            garenAlpha.gameObject.SetActive(false);

            garenTween.PlayReverse();
            garenTweenScale.PlayReverse();
            ryzeTween.PlayReverse();
            ryzeTweenScale.PlayReverse();
            ashTween.PlayForward();
            ashTweenScale.PlayForward();

            selectedClazz = MOLHero.Clazz.MAGE;

            updateClazzDesc();
        }
    }

    private void onBtnRangerClicked(NGUIExtraControl sender)
    {
        if (selectedClazz != MOLHero.Clazz.RANGER)
        {
            ashAlpha.gameObject.SetActive(false);
            ryzeAlpha.gameObject.SetActive(true);
            garenAlpha.gameObject.SetActive(false);

            garenTween.PlayReverse();
            garenTweenScale.PlayReverse();
            ryzeTween.PlayForward();
            ryzeTweenScale.PlayForward();
            ashTween.PlayReverse();
            ashTweenScale.PlayReverse();

            selectedClazz = MOLHero.Clazz.RANGER;

            updateClazzDesc();
        }
    }

    /// <summary>
    /// Uses the same list choice as updateClazzDesc: list 1 for RANGER and list 0 otherwise.
    /// </summary>
    private void onBtnRandomNameClicked(NGUIExtraControl sender)
    {
        if (selectedClazz != MOLHero.Clazz.RANGER)
        {
            var rn = MoeOfLegends.Util.randNameMan;
            var rand = new System.Random();
            var idx0 = rand.Next(0, rn.randNameConf.fullNames[0].firstNames.Length);
            var idx1 = rand.Next(0, rn.randNameConf.fullNames[0].lastNames.Length);
            this.roleNameTxt.value = rn.randNameConf.fullNames[0].firstNames[idx0] + rn.randNameConf.fullNames[0].lastNames[idx1];
        }
        else
        {
            var rn = MoeOfLegends.Util.randNameMan;
            var rand = new System.Random();
            var idx0 = rand.Next(0, rn.randNameConf.fullNames[1].firstNames.Length);
            var idx1 = rand.Next(0, rn.randNameConf.fullNames[1].lastNames.Length);
            this.roleNameTxt.value = rn.randNameConf.fullNames[1].firstNames[idx0] + rn.randNameConf.fullNames[1].lastNames[idx1];
        }
    }

    /// <summary>
    /// Serves both halves of the swap cycle. While isChangeRoleFlag is set it reloads the model;
    /// otherwise it reveals the background and enables create.
    /// </summary>
    public void onAnimationFinished()
    {
        if (isChangeRoleFlag)
        {
            if (mobResInfo != null)
            {
                // The children are collected first, because changing a parent while iterating a
                // Transform disturbs the loop. Destroy takes effect only at the end of the frame,
                // so detaching empties avatarTr now. The new model then becomes the child 0 that
                // the animation callback reads.
                var trList = new BetterList<Transform>();
                foreach (Transform tr in avatarTr)
                {
                    trList.Add(tr);
                    GameObject.Destroy(tr.gameObject);
                }
                for (int i = 0, imax = trList.size; i < imax; ++i)
                {
                    trList[i].parent = null;
                }
                // Hidden until onUIAvatarAnimationLoaded reactivates it.
                this.avatarTr.gameObject.SetActive(false);
                MoeOfLegends.Util.resMan.loadResource("prefabs/characters/" + mobResInfo.filename, mobResInfo.objectName, typeof(MOLMob), 0, MoeOfLegends.Util.onUIAvatarLoaded, avatarTr, "Small", false, false);
                MoeOfLegends.Util.resMan.loadResource("prefabs/animations/" + mobResInfo.animFilename, "idle1", typeof(AnimationClip), 0, onUIAvatarAnimationLoaded, null, "Small", false, false);
                // The audio bundle reuses animFilename under the audios folder. The object name
                // drops ".unity3d", so "x.unity3d" becomes "x".
                MoeOfLegends.Util.resMan.loadResource("prefabs/audios/" + mobResInfo.animFilename, mobResInfo.animFilename.Replace(".unity3d", string.Empty), typeof(AudioClip), 0, onUIAvatarAudioLoaded, avatarTr, "Small", false, false);
            }
        }
        else
        {
            // Second half of the cycle: plays the background tween and shock effect, and enables
            // create again.
            backgroundAnimation.ResetToBeginning();
            backgroundAnimation.PlayForward();
            shockEffect.Play();
            createBtn.Enable = true;
        }
    }

    /// <summary>
    /// Runs only after a new model is in place. It sets the class text, fades it back in, and
    /// clears the flag so later calls do nothing.
    /// </summary>
    public void onDescAnimationFinished()
    {
        if (isChangeRoleDescFlag)
        {
            switch (selectedClazz)
            {
                case MOLHero.Clazz.WARRIOR:
                    clazzDescLab.text = MoeOfLegends.Util._("garen description.");
                    break;
                case MOLHero.Clazz.RANGER:
                    clazzDescLab.text = MoeOfLegends.Util._("ryze description.");
                    break;
                case MOLHero.Clazz.MAGE:
                    clazzDescLab.text = MoeOfLegends.Util._("ash description.");
                    break;
            }

            this.roleDescTweenAlpha.PlayForward();
            isChangeRoleDescFlag = false;
        }
    }

    /// <summary>
    /// Once the swap has finished, the guide switches from idle1 to a per-class animation and hides
    /// callEffect.
    /// </summary>
    public void onBackgroundFinished()
    {
        if (!isChangeRoleFlag)
        {
            switch (selectedClazz)
            {
                case MOLHero.Clazz.WARRIOR:
                    this.mobGuideTr.animation.Stop();
                    this.mobGuideTr.animation.Play("shy");
                    break;
                case MOLHero.Clazz.RANGER:
                    this.mobGuideTr.animation.Stop();
                    this.mobGuideTr.animation.Play("but");
                    break;
                case MOLHero.Clazz.MAGE:
                    this.mobGuideTr.animation.Stop();
                    this.mobGuideTr.animation.Play("worship");
                    break;
            }
            this.callEffect.SetActive(false);
        }
    }

    /// <summary>
    /// Puts the default garen portrait forward after the selection list has slid in.
    /// </summary>
    public void onSelectListFinished()
    {
        this.garenTween.PlayForward();
        this.garenTweenScale.PlayForward();
    }
    #endregion event handler

    #region gameserver message handler
    protected override void initialize()
    {
        // Registers the response handler when the widget initializes; terminate removes it before
        // base teardown.
        base.initialize();
        registerNetworkMessage();
    }

    protected override void terminate()
    {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage()
    {
        MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.PLAYER_CREATE_ROLE_RES, this.onPlayerCreateRoleResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerCreateRoleResponse>().deserialize);
    }

    private void unregisterNetworkMessage()
    {
        // Removal is skipped if the game or message manager is already gone during shutdown.
        if (MoeOfLegends.Util.gameMan == null || MoeOfLegends.Util.gameMan.msgMan == null)
        {
            return;
        }
        MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMajorId.MOL, (int)Com.BradeRio.MoeOfLegends.GameServer.Protocol.GameServerMinorId.PLAYER_CREATE_ROLE_RES, this.onPlayerCreateRoleResponse, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerCreateRoleResponse>().deserialize, true);
    }

    /// <summary>
    /// Handles the create-role reply. Every path returns true.
    /// </summary>
    internal bool onPlayerCreateRoleResponse(byte majorId, int minorId, object msg)
    {
        Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerCreateRoleResponse response = msg as Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerCreateRoleResponse;
        if (response != null)
        {
            switch (response.ErrorCode)
            {
                case Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerCreateRoleErrorCode.OK:
                    // The new player's id is copied field by field into the enter-game request.
                    var request = new Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerEnterGameRequest();
                    request.PlayerId = new Com.BradeRio.MoeOfLegends.GameServer.Protocol.PID();
                    request.PlayerId.Time = response.PlayerId.Time;
                    request.PlayerId.ClockSeqAndNode = response.PlayerId.ClockSeqAndNode;
                    MoeOfLegends.Util.gameMan.msgMan.send<Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerEnterGameRequest>((byte)request.MajorId, (int)request.MinorId, request, Org.ValvoLix.Roc.ThriftSerializerPool.getInstance().getSerializer<Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerEnterGameRequest>(null));

                    // The widget is destroyed right after sending, which unregisters this handler
                    // through terminate.
                    MoeOfLegends.Util.nguiExtraMan.destroyWidget(this);
                    break;

                case Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerCreateRoleErrorCode.SAME_NAME_EXISTING:
                    MoeOfLegends.Util.nguiExtraMan.uiNotice.showNotice(MoeOfLegends.Util._("The same name role is existing already."), Color.clear, Color.clear);
                    // Failure codes re-enable the create button's collider and clear
                    // isRoleCreated, so the player can retry.
                    this.createBtn.collider.enabled = true;
                    isRoleCreated = false;
                    break;

                case Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerCreateRoleErrorCode.INVALID_NAME:
                    MoeOfLegends.Util.nguiExtraMan.uiNotice.showNotice(MoeOfLegends.Util._("The role name is invalid."), Color.clear, Color.clear);
                    this.createBtn.collider.enabled = true;
                    isRoleCreated = false;
                    break;

                case Com.BradeRio.MoeOfLegends.GameServer.Protocol.PlayerCreateRoleErrorCode.INVALID_SECONDARY_PASSWORD:
                    MoeOfLegends.Util.nguiExtraMan.uiNotice.showNotice(MoeOfLegends.Util._("The secondary password is invalid."), Color.clear, Color.clear);
                    this.createBtn.collider.enabled = true;
                    isRoleCreated = false;
                    break;

                default:
                    Debug.LogError("Player create role failed. ErrorCode: " + response.ErrorCode);
                    this.createBtn.collider.enabled = true;
                    isRoleCreated = false;
                    break;
            }
        }
        else
        {
            // A message that is not a PlayerCreateRoleResponse is only logged, and isRoleCreated
            // stays set.
            Debug.LogError("Receive an interrupted PlayerCreateRoleResponse message.");
        }

        return true;
    }
    #endregion gameserver message handler
}
