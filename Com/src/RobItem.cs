/*
 * Shows one rob target in a list slot. setup stores the target info, fills the name and
 * silver-coin labels, records the slot index and starts loading the avatar model and its idle1 and
 * win clips. Each FixedUpdate counts the target's protect time down in whole milliseconds, shows
 * it as HH:MM:SS while it stays positive, and refreshes the Cs label. select and unselect play
 * selectTween forward or in reverse and queue a win or idle1 clip on the loaded model.
 */
using UnityEngine;
using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// Rob Item.
/// </summary>
public sealed class RobItem : NGUIExtraSubWidget
{
    public UILabel nameLab;
    public UILabel silverCoinsLab;

    public UISprite protectSpr;      // 保护光标
    public UILabel protectTimeLab;   // 保护剩余时间
    public Transform avatarTr;
    public NGUIExtraButton thisBtn;
    public UITweener selectTween;
    private AreaRobTargetInfo targetInfo;
    /// <summary>
    /// Carries the fractional milliseconds that FixedUpdate drops when it truncates a frame's time,
    /// so they are not lost: at 16.7 ms per frame, tim is 16 and 0.7 is kept, then the next frame
    /// gives 17.4, so tim is 17 and 0.4 is kept.
    /// </summary>
    private float timeStrip = 0.0f;    // 会时差计时器

    public UISprite protectTimeSpr;
    public UISprite csSpr;

    /// <summary>
    /// Looks up the button on this GameObject only when the inspector field is empty. RobPanel
    /// compares click senders against this property to find which slot was pressed.
    /// </summary>
    public NGUIExtraButton ThisBtn
    {
        get
        {
            if (thisBtn == null)
            {
                thisBtn = GetComponent<NGUIExtraButton>();
            }
            return thisBtn;
        }
    }

    public AreaRobTargetInfo TargetInfo
    {
        get
        {
            return targetInfo;
        }
    }

    /// <summary>
    /// Setup the specified roleToken.
    /// </summary>
    private int nRoleIndex;
    /// <summary>
    /// nIndex decides which clip onUIAvatarAnimationLoaded starts once the clips arrive: slot 0
    /// plays win, and any other slot plays idle1.
    /// </summary>
    public void setup(AreaRobTargetInfo targetInfo, int nIndex)
    {
        this.targetInfo = targetInfo;
        CachedGo.SetActive(true);

        nameLab.text = string.Format("{0}", targetInfo.RoleName);
        silverCoinsLab.text = targetInfo.SilverCoins.ToString();
        nRoleIndex = nIndex;
        loadAvatar();
    }

    /// <summary>
    /// Select this instance.
    /// </summary>
    public void select()
    {
        // Slots that RobPanel hides for lack of targets are inactive, so this check skips them and
        // no tween or clip runs on them.
        if (CachedGo.activeSelf)
        {
            selectTween.method = UITweener.Method.EaseOut;
            selectTween.PlayForward();

            // The Animation lives on the avatar model under the tween object and is missing until
            // the model has loaded, so the clip change is skipped until then. Stop comes first so
            // the queued clip starts at once instead of waiting for the current one to end.
            if (selectTween.GetComponentInChildren<Animation>() != null)
            {
                selectTween.GetComponentInChildren<Animation>().Stop();
                selectTween.GetComponentInChildren<Animation>().PlayQueued("win");
            }
        }
    }

    /// <summary>
    /// Unselect this instance.
    /// </summary>
    public void unselect()
    {
        if (CachedGo.activeSelf)
        {
            selectTween.method = UITweener.Method.EaseOut;
            selectTween.PlayReverse();           

            if (selectTween.GetComponentInChildren<Animation>() != null)
            {
                selectTween.GetComponentInChildren<Animation>().Stop();
                selectTween.GetComponentInChildren<Animation>().PlayQueued("idle1");
            }
        }
    }

    protected override void initialize()
    {
        base.initialize();

        if (csSpr == null)
        {
            csSpr = getChildControl<UISprite>("spr_cs");
        }

        if (nameLab == null)
        {
            nameLab = getChildControl<UILabel>("lab_name");
        }

        if (silverCoinsLab == null)
        {
            silverCoinsLab = getChildControl<UILabel>("lab_silver_coins");
        }

        if (avatarTr == null)
        {
            avatarTr = Util.getChildBone(CachedTr, "avatar_mob");
        }

        if (selectTween == null)
        {
            selectTween = getChildControl<UITweener>("avatar_mob");
        }

        if (protectTimeLab == null)
        {
            protectTimeLab = getChildControl<UILabel>("lab_protect_time");
        }

        if (protectTimeSpr == null)
        {
            protectTimeSpr = getChildControl<UISprite>("spr_protect_time");
        }

        // The sprite stays hidden until FixedUpdate finds a positive protect time.
        protectTimeSpr.gameObject.SetActive(false);
    }

    protected override void starting()
    {
        base.starting();
    }

    protected override void terminate()
    {
        base.terminate();
    }

    internal void FixedUpdate()
    {
        // RemainingProtectTime is in milliseconds and is decreased here each frame. RobPanel's
        // onBtnRobClicked refuses a target while this value is above zero.
        if (targetInfo.RemainingProtectTime > 0)
        {
            protectTimeSpr.gameObject.SetActive(true);
            long tim = (long)(Time.deltaTime*1000+timeStrip);
            timeStrip = (Time.deltaTime * 1000 + timeStrip)-tim;

            targetInfo.RemainingProtectTime -= tim;
            // Example: 3,725,000 ms gives 3725 s, so hour is 1, minute is 62 - 60 = 2, second is
            // 3725 - 120 - 3600 = 5, and the label reads 01:02:05.
            int hour   = (int)((targetInfo.RemainingProtectTime / 1000) / 60/60);
            int minute = (int)((targetInfo.RemainingProtectTime / 1000) / 60) - hour * 60;
            int second = (int)((targetInfo.RemainingProtectTime / 1000) - minute * 60 - hour * 3600);            

            string Hour = hour < 10 ? string.Format("0{0}", hour) : hour.ToString();
            string Minute = minute < 10 ? string.Format("0{0}", minute) : minute.ToString();
            string Second = second < 10 ? string.Format("0{0}", second) : second.ToString();            

            protectTimeLab.text = string.Format("{0}:{1}:{2}", Hour,Minute,Second);
        }
        else
        {
            protectTimeSpr.gameObject.SetActive(false);
        }

        // A Cs of 0 is shown as "--" instead of a number.
        csSpr.transform.FindAllChild<UILabel>().text = targetInfo.Cs == 0 ? "--" : targetInfo.Cs.ToString();
    }

    /// <summary>
    /// The avatar root stays hidden while loading. All three loads use the resource entry for
    /// BodyResId and pass avatarTr as user data. The model goes to Util.onUIAvatarLoaded, and both
    /// clips come back through this class's handler, one call per clip.
    /// </summary>
    private void loadAvatar()
    {
        avatarTr.gameObject.SetActive(false);


        MobResourceConf.Info mobInfo = Util.confMan.mobResourceConf.getInfoById(targetInfo.BodyResId);
        Util.resMan.loadResource(string.Format("prefabs/characters/{0}", mobInfo.filename), mobInfo.objectName, typeof(MOLMob), 0, Util.onUIAvatarLoaded, avatarTr, "Small");
        Util.resMan.loadResource(string.Format("prefabs/animations/{0}", mobInfo.animFilename), "idle1", typeof(AnimationClip), 0, onUIAvatarAnimationLoaded, avatarTr, "Small");

        Util.resMan.loadResource(string.Format("prefabs/animations/{0}", mobInfo.animFilename), "win", typeof(AnimationClip), 0, onUIAvatarAnimationLoaded, avatarTr, "Small");
    }

    public void onUIAvatarAnimationLoaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error)
    {
        // The handler is called with a progress value and acts only once loading is complete. It
        // takes the first child of avatarTr as the model and turns off its collider. For slot 0
        // only the arrival of the win clip starts win; for other slots each clip's arrival
        // restarts idle1.
        if (progress >= 1.0f)
        {
            AnimationClip clip = asset as AnimationClip;
            if (clip != null)
            {
                Util.onUIAvatarAnimationLoaded(assetBundle, asset, url, objectName, type, version, userData, resGroup, progress, error);
                Transform trans = avatarTr.GetChild(0);
                trans.collider.enabled = false;
                
                if (nRoleIndex == 0)
                {
                    if (clip.name == "win")
                    {
                        trans.animation.Stop();
                        trans.animation.PlayQueued("win");
                    }
                }
                else
                {
                    trans.animation.Stop();
                    trans.animation.PlayQueued("idle1");
                }
            }
            else
            {
                Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
            }
        }
    }
}
