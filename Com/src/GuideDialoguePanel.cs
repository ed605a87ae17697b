/*
 * Plays a queue of guide dialogue lines, then closes itself and marks the player guide complete.
 * setup parses a script string into DialogueInfo entries. starting waits one frame and shows the
 * first entry, and each click on the dialogue control shows the next. The skip control empties the
 * queue. Showing an entry sets the speaker's name on the chosen side and wraps the text. It also
 * clears the old avatar models from both sides and loads the speaker's character model and
 * animation into that side. isDestroyed stops any further entries once the panel has asked to be
 * destroyed.
 */
using MoeOfLegends;

public sealed partial class GuideDialoguePanel : NGUIExtraWidget {
    public NGUIExtraControl continueCtrl;
    public NGUIExtraControl skipCtrl;
    public UILabel dialogueLab;
    public UnityEngine.Transform leftAvatarTr;
    public UnityEngine.Transform rightAvatarTr;
    public UnityEngine.GameObject leftNameGo;
    public UnityEngine.GameObject rightNameGo;
    public UILabel leftNameLab;
    public UILabel rightNameLab;
    public UnityEngine.GameObject lightGo;
    /// <summary>
    /// Set once the queue runs out; later continue or skip clicks then do nothing.
    /// </summary>
    bool isDestroyed;

    /// <summary>
    /// leftOrRight 0 puts the speaker on the left, and any other value puts them on the right.
    /// </summary>
    public struct DialogueInfo {
        public MobResourceConf.Info mobResInfo;
        public int leftOrRight;
        public string name;
        public string dialogue;
        public string animName;
        public DialogueInfo(MobResourceConf.Info mobResInfo, int leftOrRight, string name, string dialogue, string animName) {
            this.mobResInfo = mobResInfo;
            this.leftOrRight = leftOrRight;
            this.name = name;
            this.dialogue = dialogue;
            this.animName = animName;
        }
    }
    /// <summary>
    /// Consumed from the front by continueDialogue; setup appends and never clears, so a second
    /// setup adds to what is left.
    /// </summary>
    readonly System.Collections.Generic.List<DialogueInfo> dialogueList = new System.Collections.Generic.List<DialogueInfo>();

    /// <summary>
    /// Entries are separated by "||" and fields by "|", in the order mob resource id, side, name,
    /// text, animation name; for example, "0|1|&amp;|Hi|idle1" uses the hero's body resource, the
    /// right side, and the hero's role name.
    /// </summary>
    public void setup(string dialogueStr, int panelDepth, bool useLight) {
        setupDepth(panelDepth);
        lightGo.SetActive(useLight);
        //解析对话字符串，形成 DialogueInfo 对象并存储到 列表中
        var dialogueLineArr = dialogueStr.Split(new string[] { "||" }, System.StringSplitOptions.RemoveEmptyEntries);
        if (dialogueLineArr.Length > 0) {
            for (int i = 0, count = dialogueLineArr.Length; i < count; i++) {
                var dialogueItemArr = dialogueLineArr[i].Split('|');
                // Entries with fewer than five fields are dropped and extra fields are ignored; a
                // non-numeric id or side makes int.Parse throw.
                if (dialogueItemArr.Length >= 5) {
                    var mobResId = int.Parse(dialogueItemArr[0]);
                    // Zero or negative ids fall back to the hero's body resource.
                    mobResId = mobResId > 0 ? mobResId : Util.gameMan.hero.getBodyResId();
                    var mobResInfo = Util.confMan.mobResourceConf.getInfoById(mobResId);
                    var leftOrRight = int.Parse(dialogueItemArr[1]);
                    dialogueList.Add(new DialogueInfo(mobResInfo, leftOrRight, dialogueItemArr[2], dialogueItemArr[3], dialogueItemArr[4]));
                }
            }
        }

        // With at most one entry, skipping would save nothing, so the skip control is hidden.
        if (dialogueList.Count <= 1) { skipCtrl.CachedGo.SetActive(false); } else { skipCtrl.CachedGo.SetActive(true); }
    }

    protected override void initialize() {
        base.initialize();
        if (continueCtrl == null) {
            continueCtrl = this.getChildControl<NGUIExtraControl>("dialogue");
        }
        // The whole dialogue control acts as the continue button.
        continueCtrl.clickCallbacks.Add(onBtnContinueClicked);
        if (skipCtrl == null) {
            skipCtrl = this.getChildControl<NGUIExtraControl>("skip");
        }
        skipCtrl.clickCallbacks.Add(onBtnSkipClicked);
        if (dialogueLab == null) {
            dialogueLab = this.getChildControl<UILabel>("lab_dialogue");
        }
        if (leftAvatarTr == null) {
            leftAvatarTr = this.getChildControl<UnityEngine.Transform>("left_avatar_mob");
        }
        if (rightAvatarTr == null) {
            rightAvatarTr = this.getChildControl<UnityEngine.Transform>("right_avatar_mob");
        }
        if (leftNameGo == null) {
            leftNameGo = this.getChildControl<UnityEngine.Transform>("left_name").gameObject;
        }
        if (rightNameGo == null) {
            rightNameGo = this.getChildControl<UnityEngine.Transform>("right_name").gameObject;
        }
        if (leftNameLab == null) {
            leftNameLab = this.getChildControl<UILabel>("lab_left_name");
        }
        if (rightNameLab == null) {
            rightNameLab = this.getChildControl<UILabel>("lab_right_name");
        }
        if (lightGo == null) {
            lightGo = this.getChildControl<UnityEngine.Transform>("avatar_light").gameObject;
        }
    }

    /// <summary>
    /// 启动函数
    /// </summary>
    protected override void starting() {
        base.starting();
        // If the queue is still empty when the coroutine runs, the panel destroys itself and
        // completes the guide at once.
        StartCoroutine(delayContinueDialogue());
    }

    internal override void closing() {
        base.closing();
    }

    protected override void terminate() {
        base.terminate();
    }

    /// <summary>
    /// 在 push 时是否需要播放动画
    /// </summary>
    internal override void pushing(bool isIn, float delay) {
        base.pushing(isIn, delay);
    }

    /// <summary>
    /// 播放退出动画
    /// </summary>
    internal override void popping(bool isIn, float delay) {
        base.popping(isIn, delay);
    }

    /// <summary>
    /// 自动播放下一句引导对话，用于第一句话
    /// </summary>
    System.Collections.IEnumerator delayContinueDialogue() {
        yield return new UnityEngine.WaitForEndOfFrame();
        continueDialogue();
    }

    /// <summary>
    /// 继续播放对话，如果没有对话文件的情况下则销毁面板
    /// </summary>
    void continueDialogue() {
        if (isDestroyed) { return; }        //防止CD时间内重复点击
        // Reaching here with an empty queue, whether after the last line or a skip, destroys the
        // widget and completes the guide unconditionally.
        if (dialogueList.Count == 0) {      //如果已经播放到最后一句话则销毁对话面板
            isDestroyed = true;
            Util.nguiExtraMan.destroyWidget(this);
            Util.gameMan.guide.completePlayerGuide(MOLGuide.CompletionType.UNCONDITIONAL);
        } else {                            //否则继续播放
            DialogueInfo dialogueInfo = dialogueList[0];
            dialogueList.RemoveAt(0);

            // A name of "&" stands for the hero's role name.
            var newName = dialogueInfo.name == "&" ? Util.gameMan.hero.roleName : dialogueInfo.name;
            // Both labels get the text and only the speaker's side is shown, so the hidden label
            // can hold stale-free text too.
            rightNameLab.text = leftNameLab.text = newName;
            if (dialogueInfo.leftOrRight == 0) {
                leftNameGo.SetActive(true);
                rightNameGo.SetActive(false);

            } else {
                leftNameGo.SetActive(false);
                rightNameGo.SetActive(true);
            }

            //换行标记
            dialogueLab.UpdateNGUIText();
            string lineContent;
            NGUIText.WrapText(dialogueInfo.dialogue, out lineContent);
            dialogueLab.text = lineContent;

            // Children are collected first and unparented after both loops, so the child
            // collections are not changed while they are being enumerated.
            BetterList<UnityEngine.Transform> leftNRightModelList = new BetterList<UnityEngine.Transform>();
            foreach (UnityEngine.Transform child in leftAvatarTr) {
                leftNRightModelList.Add(child);
                UnityEngine.Object.Destroy(child.gameObject);
            }
            foreach (UnityEngine.Transform child in rightAvatarTr) {
                leftNRightModelList.Add(child);
                UnityEngine.Object.Destroy(child.gameObject);
            }
            for (int i = 0, count = leftNRightModelList.size; i < count; i++) {
                // Destroy only takes effect at the end of the frame, so detaching now keeps the
                // old model from still being a child when the new one is attached.
                leftNRightModelList[i].parent = null;
            }
            var parentTr = dialogueInfo.leftOrRight == 0 ? leftAvatarTr : rightAvatarTr; //如果左右判断错误的话，尝试替换这里。   
            var mobResInfo = dialogueInfo.mobResInfo;
            // The side transform is passed as user data, and both load callbacks use it to find
            // where the model goes.
            Util.resMan.loadResource("prefabs/characters/" + mobResInfo.filename, mobResInfo.objectName, typeof(MOLMob), 0, onUIAvatarLoaded, parentTr, "Small",false, false);
            Util.resMan.loadResource("prefabs/animations/" + mobResInfo.animFilename, dialogueInfo.animName, typeof(UnityEngine.AnimationClip), 0, Util.onUIAvatarAnimationLoaded, parentTr, "Small", false, false);
        }
    }

    /// <summary>
    /// 继续按钮被触发
    /// </summary>
    void onBtnContinueClicked(NGUIExtraControl sender) {
        continueDialogue();
    }

    /// <summary>
    /// 跳过按钮被触发
    /// </summary>
    void onBtnSkipClicked(NGUIExtraControl sender) {
        // Emptying the queue sends continueDialogue straight to its finish branch.
        dialogueList.Clear();
        continueDialogue();
    }

    void onUIAvatarLoaded(UnityEngine.AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, System.Type type, int version, System.Object userData, string resGroup, float progress, string error) {
        // Intermediate progress reports are ignored, and a null asset is only logged.
        if (progress >= 1.0f) {
            if (asset != null) {
                UnityEngine.Transform parent = userData as UnityEngine.Transform;
                // Unity's bool conversion is false for a destroyed transform, so a load that
                // finishes after the panel is gone changes nothing.
                if (parent != null && (bool)parent) {

                    Util.onUIAvatarLoaded(assetBundle, asset, url, objectName, type, version, userData, resGroup, progress, error);

                    // After the shared handler runs, the parent's first child is taken as the
                    // model, and its collider is turned off if it has one.
                    UnityEngine.Transform mobTr = parent.GetChild(0);
                    if (mobTr.collider != null) {
                        mobTr.collider.enabled = false;
                    }
                }
            } else {
                UnityEngine.Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
            }
        }
    }
}
