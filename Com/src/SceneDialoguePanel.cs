/*
 * Plays a queue of scene dialogue lines one at a time in an NGUI panel. Each line shows the
 * speaker's name on the left or right, wraps the text, swaps in the speaker's avatar model and
 * animation, and can shake the camera. setup hands over the queue and the end-of-fight flags, and
 * starting shows the first line at the end of that frame. Each line re-arms a 5-second
 * auto-advance through Invoke, while fixedUpdate counts down the same interval on the label.
 * Clicking advances, skip empties the queue, and an empty queue tears the panel down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoeOfLegends;

public sealed class SceneDialoguePanel : NGUIExtraWidget
{
    /// <summary>
    /// Set in initialize and cleared in terminate, so it refers to the most recently initialized
    /// panel.
    /// </summary>
    public static SceneDialoguePanel current;

    public NGUIExtraControl continueCtrl;
    public NGUIExtraControl skipCtrl;
    public UILabel dialogueLab;
    public Transform leftAvatarTr;
    public Transform rightAvatarTr;
    public GameObject leftNameGo;
    public GameObject rightNameGo;
    public UILabel leftNameLab;
    public UILabel rightNameLab;
    public UILabel continueLab;

    private int condType;
    /// <summary>
    /// Seconds until auto-advance, reset to 5 with every line.
    /// </summary>
    private float continueTimer = 5.0f;
    /// <summary>
    /// Consumed from the front. This is the caller's own list, so RemoveAt and Clear change it too.
    /// </summary>
    private List<SceneDialogueConf.Info> dialogueList;
    private bool isNeedFinishFight;
    private bool isEnemyOver;
    private Transform dummyTr;
    /// <summary>
    /// Set on teardown so a later click or pending Invoke cannot destroy the widget, finish the
    /// fight or unpause a second time.
    /// </summary>
    private bool isDestroyed;

    //--------
    // 操作

    public void setup(int condType, List<SceneDialogueConf.Info> dialogueList, bool isNeedFinishFight,
        bool isEnemyOver, Transform dummyTr)
    {
        this.condType = condType;
        this.dialogueList = dialogueList;
        this.isNeedFinishFight = isNeedFinishFight;
        this.isEnemyOver = isEnemyOver;
        this.dummyTr = dummyTr;

        // With zero or one line there is nothing to skip past, so the skip button is hidden.
        if (dialogueList.Count <= 1)
        {
            skipCtrl.CachedGo.SetActive(false);
        }
        else
        {
            skipCtrl.CachedGo.SetActive(true);
        }
    }

    //--------
    // 操作(override)

    protected override void initialize()
    {
        base.initialize();

        current = this;

        // References assigned beforehand are kept; otherwise they are looked up by child name.
        if (continueCtrl == null)
        {
            continueCtrl = getChildControl<NGUIExtraControl>("dialogue");
        }
        continueCtrl.clickCallbacks.Add(onBtnContinueClicked);
        if (skipCtrl == null)
        {
            skipCtrl = getChildControl<NGUIExtraControl>("skip");
        }

        skipCtrl.clickCallbacks.Add(onBtnSkipClicked);
        if (dialogueLab == null)
        {
            dialogueLab = getChildControl<UILabel>("lab_dialogue");
        }

        if (leftAvatarTr == null)
        {
            leftAvatarTr = getChildControl<Transform>("left_avatar_mob");
        }
        if (rightAvatarTr == null)
        {
            rightAvatarTr = getChildControl<Transform>("right_avatar_mob");
        }
        if (leftNameGo == null)
        {
            leftNameGo = getChildControl<Transform>("left_name").gameObject;
        }
        if (rightNameGo == null)
        {
            rightNameGo = getChildControl<Transform>("right_name").gameObject;
        }
        if (leftNameLab == null)
        {
            leftNameLab = getChildControl<UILabel>("lab_left_name");
        }
        if (rightNameLab == null)
        {
            rightNameLab = getChildControl<UILabel>("lab_right_name");
        }

        if (continueLab == null)
        {
            continueLab = getChildControl<UILabel>("lab_continue");
        }
    }

    protected override void starting()
    {
        base.starting();

        StartCoroutine(delayContinueDialogue());
    }

    protected override void terminate()
    {
        current = null;

        base.terminate();
    }

    internal override void fixedUpdate()
    {
        base.fixedUpdate();

        continueTimer -= Time.deltaTime;
        // Clamped so the label never shows a negative count. For example, 4.2 s left displays as
        // "(5s)".
        if (continueTimer < 0f) continueTimer = 0f;

        continueLab.text = Util._("Click screen to continue")
            + string.Format("({0}s)", Mathf.Ceil(continueTimer));
    }

    IEnumerator delayContinueDialogue()
    {
        // Defers the first line to the end of the frame in which starting ran.
        yield return new WaitForEndOfFrame();

        continueDialogue();
    }

    //--------
    // 事件处理函数

    void continueDialogue()
    {
        if (isDestroyed) return;

        // Teardown order: mark destroyed, destroy the widget, optionally finish the fight, then
        // unpause for condType -1.
        if (dialogueList == null || dialogueList.Count == 0)
        {
            isDestroyed = true;
            Util.nguiExtraMan.destroyWidget(this);
            if (isNeedFinishFight)
            {
                Util.gameMan.finishFight(isEnemyOver, dummyTr);
            }

            if (condType == -1)
            {
                // Only the first current scene is checked. If it is not a FightScene2, nothing is
                // unpaused.
                FightScene2 scene = Util.sceneMan.CurrentScenes[0].scene as FightScene2;
                if (scene != null)
                {
                    scene.RoundMan.pause(false);
                }
            }

            return;
        }

        SceneDialogueConf.Info info = dialogueList[0];
        dialogueList.RemoveAt(0);

        // 名字
        string name = info.name == "&" ? Util.gameMan.hero.roleName : info.name;
        // A name of "&" stands for the hero's roleName. Both labels get the text; position 0 shows
        // the left name and any other value shows the right.
        rightNameLab.text = name;
        leftNameLab.text = name;
        if (info.position == 0)
        {
            leftNameGo.SetActive(true);
            rightNameGo.SetActive(false);
        }
        else
        {
            leftNameGo.SetActive(false);
            rightNameGo.SetActive(true);
        }

        // 对话
        dialogueLab.UpdateNGUIText();
        // UpdateNGUIText loads this label's settings into NGUIText first, so WrapText wraps to
        // this label's size.
        string outText;
        NGUIText.WrapText(info.dialogue, out outText);
        dialogueLab.text = outText;

        // 因为内存不够，所以切换模型
        BetterList<Transform> destroyTrs = new BetterList<Transform>();
        // Destroy is deferred, so the old avatar children are also detached below to leave both
        // holders empty before the new model loads.
        foreach (Transform tr in leftAvatarTr)
        {
            destroyTrs.Add(tr);
            Object.Destroy(tr.gameObject);
        }
        foreach (Transform tr in rightAvatarTr)
        {
            destroyTrs.Add(tr);
            Object.Destroy(tr.gameObject);
        }
        // Detaching happens in a separate loop because changing parents while enumerating a
        // transform's children would disturb the enumeration.
        for (int i = 0, imax = destroyTrs.size; i < imax; i++)
        {
            destroyTrs[i].parent = null;
        }

        Transform targetTr = info.position == 0 ? leftAvatarTr : rightAvatarTr;
        // A resId of zero or less falls back to the hero's body model.
        int mobId = info.resId > 0 ? info.resId : Util.gameMan.hero.getBodyResId();
        MobResourceConf.Info mobInfo = Util.confMan.mobResourceConf.getInfoById(mobId);
        Util.resMan.loadResource("prefabs/characters/" + mobInfo.filename, mobInfo.objectName,
            typeof(MOLMob), 0, onUIAvatarLoaded, targetTr, "Small", false, false);
        Util.resMan.loadResource("prefabs/animations/" + mobInfo.animFilename, info.animName,
            typeof(AnimationClip), 0, Util.onUIAvatarAnimationLoaded, targetTr, "Small", false, false);

        // 震动效果
        if (info.specialEffectType == 1)
        {
            // Effect type 1 shakes the main camera for specialEffectDuration, using the three
            // params as the shake vector.
            Go.to(Camera.main.transform, info.specialEffectDuration,
                new GoTweenConfig()
                .shake(new Vector3(info.specialEffectParam1, info.specialEffectParam2, info.specialEffectParam3)));
        }

        // Drops the previous auto-advance so a click does not leave an old timer that would cut
        // the next line short.
        CancelInvoke();
        continueTimer = 5f;
        Invoke("continueDialogue", 5f);
    }

    void onBtnContinueClicked(NGUIExtraControl sender)
    {
        continueDialogue();
    }

    void onBtnSkipClicked(NGUIExtraControl sender)
    {
        // Emptying the queue makes continueDialogue take the teardown path at once.
        dialogueList.Clear();
        continueDialogue();
    }

    void onUIAvatarLoaded(AssetBundle assetBundle, Object asset, string url, string objectName,
		System.Type type, int version, object userData, string resGroup, float progress, string error)
	{
		// The loader may report partial progress; only the completed call is handled.
		if (progress >= 1.0f)
		{
			if (asset != null)
			{
                Transform targetTr = userData as Transform;
				// The implicit bool check also rejects a Transform whose Unity object has been
				// destroyed.
				if (targetTr != null && targetTr)
				{
					Util.onUIAvatarLoaded(assetBundle, asset, url, objectName,
                        type, version, userData, resGroup, progress, error);

                    // After the shared handler runs, the collider on the target's first child is
                    // disabled if present.
                    Transform childTr = targetTr.GetChild(0);
                    if (childTr.collider != null)
                    {
                        childTr.collider.enabled = false;
                    }
                }
			}
			else
			{
				Debug.LogError("The asset \"" + objectName + "\" from \"" + url + "\" is null.");
			}
		}
	}
}
