/*
 * Presents a run of lottery results one entry at a time. setup stores the list of inventory codes
 * and hides the optional parent. starting builds ten icon copies and loads entry 0, and each
 * accepted click on the model advances loadModelCount to the next entry. AutoLoadModels takes a
 * hero path (config type 6) or a box path; each path fills the name, type sprite, description and
 * icon, then requests a character prefab and an animation bundle whose callback adds the clips,
 * plays idle1 and starts the modelPos tween. When that tween finishes, onModelPositionFinished
 * plays the effects and re-enables clicking, so a click only counts once the current model has
 * arrived.
 */
#region Header

using UnityEngine;
using System;
using System.Collections.Generic;
using MoeOfLegends;
using PumpkinProtocols = Com.BradeRio.MoeOfLegends.GameServer.Protocol;

#endregion

public sealed class ShowLotteryHeroPanel : NGUIExtraWidget
{
    #region Fields

    public UISprite typeSpr;
    public NGUIExtraButton clickModel;
    public TweenPosition modelPos;
    public Transform avatarHeroTr;
    public UILabel heroName;
    public GameObject heroTitle;
    public TweenAlpha popHeroMsg;
    public UILabel heroHelpMsg;
    public ParticleSystem[] particleSys;
    public GameObject epicFxGo;
    public UISprite shadowSpr;
    public LotteryHeroIcon2 iconTemplate;
    public UITable iconTab;
    public UISprite listIconBackgroundSpr;
    public GameObject callEffect;
    public UILabel itemDesc;
    public UISprite descBackground;
    public NGUIExtraButton returnBtn;

    //--------*--------*--------*--------*--------*--------*--------*--------*-------

    bool bInitMouse = false;
    /// <summary>
    /// Filled by checkMouseMove: mousePos1 is the press point and mousePos2 the release point, both
    /// turned into world space through the UI camera.
    /// </summary>
    Vector3 mousePos1 = Vector3.zero;
    Vector3 mousePos2 = Vector3.zero;
    /// <summary>
    /// Index into both lsHeroInvCode and lsIcons for the entry on screen; it starts at 0 and only
    /// onBtnModelClicked raises it.
    /// </summary>
    int loadModelCount = 0;
    List<int> lsHeroInvCode = new List<int>();
    List<LotteryHeroIcon2> lsIcons = new List<LotteryHeroIcon2>();
    /// <summary>
    /// Stays false from setup until starting has built the icons; while it is false, the click
    /// handler ignores input.
    /// </summary>
    bool initFlag = false;
    /// <summary>
    /// Set by the two load paths from the config quality; it picks the particle systems when the
    /// model arrives and, on the box path, the mob resource to load.
    /// </summary>
    int currentQuality = 0;
    GameObject parent = null;
    /// <summary>
    /// Becomes true when the model tween finishes and is cleared at the start of a click, so each
    /// entry accepts a single advance click after it arrives.
    /// </summary>
    bool canClicked = false;
    /// <summary>
    /// True when the current entry is not type 6; this selects the open animation over win/idle1
    /// and skips the pop message and the first-pet dialogue.
    /// </summary>
    bool isBoxFlag = false;

    #endregion

    //--------*--------*--------*--------*--------*--------*--------*--------*-------

    #region Methods

    public void setup(int nCardIndex, List<int> lsheroInvCode, GameObject parent = null)
    {
        // The list is stored by reference and indexed later by loadModelCount, so it must hold at
        // least one code before starting runs.
        this.lsHeroInvCode = lsheroInvCode;
        this.initFlag = false;
        this.parent = parent;

        // The parent is hidden while this panel shows, and terminate reactivates it.
        if (parent != null)
        {
            parent.SetActive(false);
        }

        // With zero or one entries there is nothing to advance to, so the return button shows at
        // once; otherwise it shows when a click reaches the last index.
        if (lsHeroInvCode.Count <= 1)
        {
            returnBtn.CachedGo.SetActive(true);
        }
    }

    public void onModelPositionFinished()
    {
        heroTitle.SetActive(true);
        shadowSpr.gameObject.SetActive(true);
        // The help hint shows only while entries remain: with 3 codes it shows at index 1 (1 < 2)
        // and hides at index 2.
        heroHelpMsg.gameObject.SetActive((loadModelCount < lsHeroInvCode.Count - 1));

        if (!isBoxFlag)
        {
            popHeroMsg.duration = 0.5f;
            popHeroMsg.PlayForward();
        }
        
        // The click-area tween restarts from its start each time a model arrives.
        clickModel.GetComponent<TweenPosition>().ResetToBeginning();
        clickModel.GetComponent<TweenPosition>().PlayForward();

        // 品质特效
        switch (currentQuality)
        {
            // Quality 3 plays particleSys[0] and quality 4 plays particleSys[0] and [1]; every
            // other quality gets only the shared particleSys[2] below.
            case 3:
                particleSys[0].Play();
                break;
            case 4:
                particleSys[1].Play();
                particleSys[0].Play();
                break;
        }
        particleSys[2].Play();

        callEffect.SetActive(false);

		// The Animation is taken from the first one in avatarHeroTr's children, which holds the
		// loaded model.
		Animation aAnimation = avatarHeroTr.GetComponentInChildren<Animation>();

        if (!isBoxFlag)
        {
            // win fades in, then idle1 is queued to follow it.
            aAnimation.CrossFade("win", 0.3f);
            aAnimation.CrossFadeQueued("idle1", 0.3f);
        }
        else
        {
             aAnimation.Stop();
             aAnimation.CrossFade("open", 0.3f);
        }

        lsIcons[loadModelCount].playScale();

        // From here a click on the model may advance to the next entry.
        canClicked = true;

        // 是否第一次获得英雄
        if (!isBoxFlag)
        {
            int nPetType = MOLStorage.getPetType(lsHeroInvCode[loadModelCount]);

            // The first time a pet type is obtained, the flag is stored and the pet dialogue opens
            // once; type 21 is left out of this.
            if (Util.settingMan.isFirstGotPet(nPetType) && nPetType != 21)
            {
                Util.settingMan.setFirstGotPet(nPetType, true);
                Util.gameMan.storage.showPetDialogue(lsHeroInvCode[loadModelCount], false);
            }
        }
    }

    private void AutoLoadModels()
    {
        InvBaseConf.Info aInfo = Util.confMan.invBaseConf.getInfoById(lsHeroInvCode[loadModelCount]);
        // Config type 6 takes the hero path; any other type takes the box path.
        if (aInfo.type == 6)
        {
            isBoxFlag = false;

            // 史诗级需要播放特效
            if (aInfo.quality >= 4)
            {
                // Switching the effect off and then on restarts it even when it was already
                // active. The hero load then waits 0.5 s through Invoke, which looks the method up
                // by its name string.
                epicFxGo.SetActive(false);
                epicFxGo.SetActive(true);
                Invoke("loadAvatarAnimationModel", 0.5f);
            }
            else
            {
                loadAvatarAnimationModel();
            }
        }
        else
        {
            isBoxFlag = true;
            LoadBoxAnimationModel();
        }
    }

    private void LoadBoxAnimationModel()
    {
        InvBaseConf.Info aInfo = Util.confMan.invBaseConf.getInfoById(lsHeroInvCode[loadModelCount]);
        // The icon is filled at once, before the model has loaded.
        lsIcons[loadModelCount].setupIcon(aInfo);

        currentQuality = aInfo.quality;
        
        heroName.text = String.Format("{0}", aInfo.getNameWithQualityColor(false));
        typeSpr.cachedGameObject.SetActive(true);
        typeSpr.spriteName = "ui_spr_baoxiangtubiao";

        // 箱子描述
        itemDesc.text = aInfo.desc;

        popHeroMsg.ResetToBeginning();

        MobResourceConf.Info aMobInfo = null;
        // Quality 0 and 1 share one box resource, and 4 to 6 share another.
        switch (currentQuality)
        {
            case 0:
                aMobInfo = Util.confMan.mobResourceConf.getInfoById(78000001);
                break;
            case 1:
                aMobInfo = Util.confMan.mobResourceConf.getInfoById(78000001);
                break;
            case 2:
                aMobInfo = Util.confMan.mobResourceConf.getInfoById(78000002);
                break;
            case 3:
                aMobInfo = Util.confMan.mobResourceConf.getInfoById(78000004);
                break;
            case 4:
                aMobInfo = Util.confMan.mobResourceConf.getInfoById(78000003);
                break;
            case 5:
                aMobInfo = Util.confMan.mobResourceConf.getInfoById(78000003);
                break;
            case 6:
                aMobInfo = Util.confMan.mobResourceConf.getInfoById(78000003);
                break;
        }

        // Both requests pass avatarHeroTr as user data. The prefab goes through the shared
        // Util.onUIAvatarLoaded, and the animation bundle goes through onUIBoxAnimationLoaded,
        // which starts the tween.
        Util.resMan.loadResource("prefabs/characters/" + aMobInfo.filename,
            aMobInfo.objectName, typeof(MOLMob), 0,
            Util.onUIAvatarLoaded, avatarHeroTr, "Small");

        Util.resMan.loadResource("prefabs/animations/" + aMobInfo.animFilename,
            "idle1", typeof(AnimationClip), 0,
            onUIBoxAnimationLoaded, avatarHeroTr, "Small");
    }

    private void loadAvatarAnimationModel()
    {
        MobHeroConf.Info aMobInfo = Util.confMan.mobHeroConf.getInfoById(lsHeroInvCode[loadModelCount]);
        MobResourceConf.Info aResInfo = Util.confMan.mobResourceConf.getInfoById(aMobInfo.resId);
        InvBaseConf.Info aInfo = Util.confMan.invBaseConf.getInfoById(lsHeroInvCode[loadModelCount]);

        currentQuality = aInfo.quality;
        // The name is wrapped in NGUI color markup "[code]name[-]", with the color taken from the
        // pet's quality.
        heroName.text = String.Format("[{0}]{1}[-]",
            MOLStorage.getQualityColorCode((MOLStorage.Quality)MOLStorage.getPetQuality(lsHeroInvCode[loadModelCount])),
            aMobInfo.name);
        typeSpr.cachedGameObject.SetActive(true);
        // The hero's class value indexes the class icon sprite names.
        typeSpr.spriteName = MOLHero.classIconSpriteNames[aMobInfo.clazz];

        // The description is expected to hold a '|' separator: for "a|b", the pop message gets
        // "b", while itemDesc gets the first part of the pet description.
        popHeroMsg.GetComponentInChildren<UILabel>().text = aInfo.desc.Split('|')[1];
        itemDesc.text = aInfo.getPetDesc().Split('|')[0];
        lsIcons[loadModelCount].setupIcon(aInfo);

        Util.resMan.loadResource("prefabs/characters/" + aResInfo.filename,
            aResInfo.objectName, typeof(MOLMob), 0,
            Util.onUIAvatarLoaded, avatarHeroTr, "Small");

        Util.resMan.loadResource("prefabs/animations/" + aResInfo.animFilename,
            "win", typeof(AnimationClip), 0,
            onUIAvatarAnimationLoaded, avatarHeroTr, "Small");

        // The audio comes from a bundle with the same name under prefabs/audios, and its asset
        // name is the file name without ".unity3d": "x.unity3d" gives "x".
        Util.resMan.loadResource("prefabs/audios/" + aResInfo.animFilename,
            aResInfo.animFilename.Replace(".unity3d", string.Empty), typeof(AudioClip),
            0, onUIAvatarAudioLoaded, avatarHeroTr, "Small");
    }

    public void onUIBoxAnimationLoaded(AssetBundle assetBundle, UnityEngine.Object asset,
        string url, string objectName, Type type, int version, object userData,
        string resGroup, float progress, string error)
    {
        // The loader may call back before it finishes; only the call at full progress acts.
        if (progress >= 1.0f)
        {
            Transform aTrans = userData as Transform;
            if (aTrans != null && aTrans.gameObject)
            {
                // Box models are scaled to 12, while hero models use 15.
                aTrans.localScale = new Vector3(12.0f, 12.0f, 12.0f);

                AnimationClip aAnim = asset as AnimationClip;
                if (aAnim != null)
                {
                    // The clips go on the first child, the loaded model. Every AnimationClip in
                    // the bundle is added under its own name so that later calls for idle1, win or
                    // open can find it.
                    aTrans = aTrans.GetChild(0);

                    UnityEngine.Object[] aAnimList = assetBundle.LoadAll();
                    for (int i = 0; i < aAnimList.Length; ++i)
                    {
                        AnimationClip aClip = aAnimList[i] as AnimationClip;
                        if (aClip != null)
                        {
                            aTrans.animation.AddClip(aClip, aClip.name);
                        }
                    }

                    aTrans.animation.Stop();
                    aTrans.animation.Play("idle1");
                    // Starting this tween is what moves the sequence on, because its finish runs
                    // onModelPositionFinished, which initialize registered.
                    modelPos.PlayForward();
                }
                else
                {
                    Debug.LogError(String.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
                }
            }
        }
    }

    public void onUIAvatarAnimationLoaded(AssetBundle assetBundle, UnityEngine.Object asset,
        string url, string objectName, Type type, int version, object userData,
        string resGroup, float progress, string error)
    {
        if (progress >= 1.0f)
        {
            Transform aTrans = userData as Transform;
            if (aTrans != null && aTrans.gameObject)
            {
                // Same steps as the box callback, at hero scale 15.
                aTrans.localScale = new Vector3(15.0f, 15.0f, 15.0f);

                AnimationClip aAnim = asset as AnimationClip;
                if (aAnim != null)
                {
                    aTrans = aTrans.GetChild(0);

                    UnityEngine.Object[] aAnimList = assetBundle.LoadAll();
                    for (int i = 0; i < aAnimList.Length; ++i)
                    {
                        AnimationClip aClip = aAnimList[i] as AnimationClip;
                        if (aClip != null)
                        {
                            aTrans.animation.AddClip(aClip, aClip.name);
                        }
                    }

                    aTrans.animation.Stop();
                    aTrans.animation.Play("idle1");
                    modelPos.PlayForward();
                }
                else
                {
                    Debug.LogError(String.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
                }
            }
        }
    }

    // 播放音频
    public static void onUIAvatarAudioLoaded(AssetBundle assetBundle, UnityEngine.Object asset,
        string url, string objectName, Type type, int version, object userData,
        string resGroup, float progress, string error)
    {
        if (progress >= 1.0f)
        {
            AudioClip aAudio = asset as AudioClip;
            if (aAudio != null)
            {
                Transform aTrans = userData as Transform;
                // When the model has no child yet, the clip is dropped without playing.
                if (aTrans != null && aTrans.gameObject && aTrans.childCount > 0)
                {
                    Transform aChild = aTrans.GetChild(0);
                    // A new AudioSource is added to the model and plays the clip once.
                    aChild.gameObject.AddComponent<AudioSource>();
                    aChild.audio.playOnAwake = false;
                    aChild.audio.clip = aAudio;
                    aChild.audio.Play();
                }
            }
            else
            {
                Debug.LogError(String.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
            }
        }
    }

    //--------*--------*--------*--------*--------*--------*--------*--------*-------

    protected override void initialize()
    {
        // Each reference left empty in the inspector is looked up by child name.
        base.initialize();

        if (typeSpr == null)
        {
            typeSpr = getChildControl<UISprite>("spr_hero_type_icon");
        }

        if (avatarHeroTr == null)
        {
            avatarHeroTr = getChildControl<Transform>("avatar");
        }

        if (modelPos == null)
        {
            modelPos = getChildControl<TweenPosition>("avatar_hero");
        }
        // The finish hook here drives the reveal of every entry.
        modelPos.SetOnFinished(onModelPositionFinished);

        if (clickModel == null)
        {
            clickModel = getChildControl<NGUIExtraButton>("spr_click_background");
        }
        clickModel.clickCallbacks.Add(onBtnModelClicked);

        if (heroName == null)
        {
            heroName = getChildControl<UILabel>("lab_name");
        }

        if (popHeroMsg == null)
        {
            popHeroMsg = getChildControl<TweenAlpha>("pop_mob");
        }

        if (heroHelpMsg == null)
        {
            heroHelpMsg = getChildControl<UILabel>("lab_help_msg");
        }

        if (shadowSpr == null)
        {
            shadowSpr = getChildControl<UISprite>("spr_shadow");
        }
        // The shadow stays hidden until the first model arrives.
        shadowSpr.gameObject.SetActive(false);

        if (iconTab == null)
        {
            iconTab = getChildControl<UITable>("icon_list");
        }

        if (listIconBackgroundSpr == null)
        {
            listIconBackgroundSpr = getChildControl<UISprite>("spr_front_background");
        }

        if (itemDesc == null)
        {
            itemDesc = getChildControl<UILabel>("lab_item_desc");
        }

        if (descBackground == null)
        {
            descBackground = getChildControl<UISprite>("spr_desc_front_background");
        }

        for (int i = 0; i < particleSys.Length; ++i)
        {
            if (particleSys[i] != null)
            {
                particleSys[i].Stop();
            }
        }

        heroTitle.SetActive(false);
        heroHelpMsg.cachedGameObject.SetActive(false);

        if (returnBtn == null)
        {
            returnBtn = getChildControl<NGUIExtraButton>("btn_return");
        }

        // The return button destroys this widget.
        returnBtn.clickCallbacks.Add((NGUIExtraControl sender) =>
        {
            Util.nguiExtraMan.destroyWidget(this);
        });
    }

    protected override void starting()
    {
        base.starting();

        // Ten copies of the template are placed under the same parent, and the UITable lays them
        // out when repositionNow is set below.
        for (int i = 0; i < 10; ++i )
        {
            LotteryHeroIcon2 aIcon = Instantiate(iconTemplate) as LotteryHeroIcon2;
            aIcon.name = "icon" + i.ToString();
            aIcon.CachedTr.parent = iconTemplate.CachedTr.parent;
            aIcon.CachedTr.localPosition = iconTemplate.CachedTr.localPosition;
            aIcon.CachedTr.localRotation = Quaternion.identity;
            aIcon.CachedTr.localScale = Vector3.one;
            aIcon.CachedGo.SetActive(true);
            lsIcons.Add(aIcon);
        }

        iconTab.repositionNow = true;
        listIconBackgroundSpr.gameObject.SetActive(true);
        iconTab.gameObject.SetActive(true);
        
        // The flag is set before the first load, so clicks are only held back by canClicked from
        // here on.
        initFlag = true;

        AutoLoadModels();

        // The call effect shows while entry 0 loads, and onModelPositionFinished switches it off.
        callEffect.SetActive(true);
    }

    internal override void closing()
    {
        base.closing();
    }

    protected override void terminate()
    {
        if (parent != null)
        {
            parent.SetActive(true);
        }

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

    internal override void fixedUpdate()
    {
        Vector2 aTextSize = itemDesc.localSize;
        // The background follows the label height plus 36: a text height of 64 gives a height of
        // 100.
        descBackground.height = (int)(aTextSize.y + 36);
    }

    /// <summary>
    /// Returns true only on the frame the button is released after a recorded press, and stores
    /// both points.
    /// </summary>
    bool checkMouseMove()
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

    //--------*--------*--------*--------*--------*--------*--------*--------*-------

    void onBtnCloseClicked(NGUIExtraControl sender)
    {
    }

    void onBtnModelClicked(NGUIExtraControl sender)
    {
        // Clicks are ignored before starting and while a model is still moving in.
        if (initFlag == false || canClicked == false)
        {
            return;
        }

        canClicked = false;
       
        // On the last entry canClicked stays false, so further clicks do nothing.
        if (loadModelCount < lsHeroInvCode.Count - 1)
        {
            ++loadModelCount;
            heroTitle.SetActive(false);
            // Both tweens are rewound so that the next PlayForward starts from the beginning.
            modelPos.ResetToBeginning();
            popHeroMsg.ResetToBeginning();

            // Loads are asynchronous, so the particles stopped below have already stopped before
            // the new model arrives.
            AutoLoadModels();

            for (int i = 0; i < particleSys.Length; ++i)
            {
                if (particleSys[i] != null)
                {
                    particleSys[i].Stop();
                }
            }

            heroHelpMsg.cachedGameObject.SetActive(false);
            
            if (loadModelCount == lsHeroInvCode.Count - 1)
            {
                returnBtn.CachedGo.SetActive(true);
            }
        }
    }

    #endregion
}
