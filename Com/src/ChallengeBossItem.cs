/*
 * Shows one challenge team slot: setup looks up the team's mob party, fills the name and
 * remaining-count labels, picks the locked or unlocked view by hero level, and starts loading the
 * mob avatar. Loading is two asynchronous requests, a character prefab and an animation bundle;
 * the animation callback adds the clips, shows the avatar and sets isResourceLoaded. selectAvatar
 * starts a coroutine that waits for that flag, then switches the mob between run and idle1 and
 * plays the party tween forward or back. The panel reads getResourceLoaded to hold back user
 * clicks and paging until the flag is set.
 */
using System;
using System.Collections;
using MoeOfLegends;
using UnityEngine;

public sealed class ChallengeBossItem : NGUIExtraSubWidget
{
    public Transform avatarTr;
    public UILabel csLab;
    public UILabel countLab;
    public UILabel unlockTipLab;
    public Transform csTr;
    public Transform lockInfoTr;
    public TweenPosition twnParty;

    /// <summary>
    /// Set by setup and read by the panel through ChallengeTeamInfo when this slot becomes the
    /// selected one.
    /// </summary>
    private ChallengeTeamConf.Info challengeTeamInfo;
    private MobPartyConf.Info mobPartyInfo;
    /// <summary>
    /// False from setup until the animation callback finishes; selectAvatarImpl and the panel's
    /// click and paging handlers wait on it.
    /// </summary>
    private bool isResourceLoaded;

    public ChallengeBossItem()
    {
    }

    public bool getResourceLoaded()
    {
        return isResourceLoaded;
    }

    public ChallengeTeamConf.Info ChallengeTeamInfo
    {
        get
        {
            return challengeTeamInfo;
        }
    }

    public MobPartyConf.Info MobPartyInfo
    {
        get
        {
            return mobPartyInfo;
        }
    }

    public void setup(ChallengeTeamConf.Info challengeTeamInfo, long count)
    {
        // Cleared first so that waiters block on the load started below rather than on the
        // previous team's finished load.
        isResourceLoaded = false;

        this.challengeTeamInfo = challengeTeamInfo;
        mobPartyInfo = Util.confMan.mobPartyConf.getInfoById(challengeTeamInfo.partyId);
        csLab.text = mobPartyInfo.name;

        // The count is shown against a fixed 3: a count of 2 fills {0} in the format string,
        // giving Remain count 2/3.
        countLab.text = string.Format(Util._("Remain count {0}/3"), count);

        // Only the hero level decides the shown view here; the panel's unlock rule also checks
        // requirePartyId before allowing a challenge.
        if (challengeTeamInfo.requireLevel <= Util.gameMan.hero.level)
        {
            lockInfoTr.gameObject.SetActive(false);
            csTr.gameObject.SetActive(true);
        }
        else
        {
            lockInfoTr.gameObject.SetActive(true);
            csTr.gameObject.SetActive(false);

            unlockTipLab.text = "Lv." + challengeTeamInfo.requireLevel;
        }

        loadAvatar();
    }

    public void selectAvatar(bool isSelected)
    {
        // Cancels an earlier call that is still waiting, so only the latest selection is applied
        // once loading finishes.
        StopAllCoroutines();
        StartCoroutine(selectAvatarImpl(isSelected));
    }

    private IEnumerator selectAvatarImpl(bool isSelected)
    {
        // Polls once per fixed update, because the run and idle1 clips are only added by the
        // animation callback.
        while (!isResourceLoaded)
        {
            yield return new WaitForFixedUpdate();
        }

        if (isSelected)
        {
            if (avatarTr.childCount > 0)
            {
                Transform mobTr = avatarTr.GetChild(0);
                mobTr.animation.Play("run");
            }

            // Selection moves the party forward over 1.0 seconds, and deselection returns it over
            // 0.3 seconds.
            twnParty.duration = 1.0f;
            twnParty.PlayForward();
        }
        else
        {
            if (avatarTr.childCount > 0)
            {
                Transform mobTr = avatarTr.GetChild(0);
                mobTr.animation.Play("idle1");
            }

            twnParty.duration = 0.3f;
            twnParty.PlayReverse();
        }
    }

    public void onPartyTweenPosFinished()
    {
        if (avatarTr.childCount > 0)
        {
            Transform mobTr = avatarTr.GetChild(0);
            // GetClip covers the case where the animation callback has not yet added idle1, so
            // nothing plays then.
            if (mobTr.animation.GetClip("idle1") != null)
            {
                mobTr.animation.Play("idle1");
            }
        }
    }

    public void refreshCount(long count)
    {
        countLab.text = string.Format(Util._("Remain count {0}/3"), count);
    }

    protected override void initialize()
    {
        base.initialize();

        // Each reference is looked up by child name only when it is not already assigned, so
        // serialized assignments take precedence.
        if (avatarTr == null)
        {
            avatarTr = Util.getChildBone(CachedTr, "avatar_mob");
        }
        if (csLab == null)
        {
            csLab = getChildControl<UILabel>("lab_cs");
        }
        if (countLab == null)
        {
            countLab = getChildControl<UILabel>("lab_count");
        }
        if (unlockTipLab == null)
        {
            unlockTipLab = getChildControl<UILabel>("lab_unlock_tip");
        }
        if (csTr == null)
        {
            csTr = getChildControl<Transform>("cs");
        }
        if (lockInfoTr == null)
        {
            lockInfoTr = getChildControl<Transform>("lock_info");
        }
        if (twnParty == null)
        {
            // The tween sits on this item's own GameObject, not on a child.
            twnParty = GetComponent<TweenPosition>();
        }
    }

    void OnEnable()
    {
        // Restores idle1 when the item is shown again; the animation check covers a child that has
        // no Animation component.
        if (avatarTr.childCount > 0)
        {
            Transform mobTr = avatarTr.GetChild(0);
            if (mobTr.animation != null)
            {
                mobTr.animation.Play("idle1");
            }
        }
    }

    private void loadAvatar()
    {
        // Stays hidden until onUIAvatarAnimationLoaded has added the clips and activates it again.
        avatarTr.gameObject.SetActive(false);

        MobResourceConf.Info mobResInfo = Util.confMan.mobResourceConf.getInfoById(mobPartyInfo.resId);
        // Both requests pass avatarTr as user data and use the Small resource group, which the
        // panel watches to hide its loading texture.
        Util.resMan.loadResource("prefabs/characters/" + mobResInfo.filename, mobResInfo.objectName, typeof(MOLMob), 0, Util.onUIAvatarLoaded,
            avatarTr, "Small", false, false);
        // Requests idle1 from the animation bundle; the callback then adds every clip found in
        // that bundle.
        Util.resMan.loadResource("prefabs/animations/" + mobResInfo.animFilename, "idle1", typeof(AnimationClip), 0, onUIAvatarAnimationLoaded, 
            avatarTr, "Small", false, false);
    }

    public void onUIAvatarAnimationLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, 
        Type type, int version, object userData, string resGroup, float progress, string error)
    {
        // Earlier progress reports are ignored; the work runs only on the call whose progress is
        // at or above 1.
        if (progress >= 1.0f)
        {
            Transform avatarObjTr = userData as Transform;
            // The GameObject test also rejects a transform whose object has been destroyed
            // meanwhile.
            if (avatarObjTr != null && avatarObjTr.gameObject)
            {
                AnimationClip idle1AC = asset as UnityEngine.AnimationClip;

                if (idle1AC != null)
                {
                    // Expects the prefab load to have already placed the mob under avatarTr as
                    // child 0.
                    Transform mobTr = avatarObjTr.GetChild(0);

                    UnityEngine.Object[] assets = assetBundle.LoadAll();
                    for (int i = 0; i < assets.Length; ++i)
                    {
                        AnimationClip animationClip = assets[i] as AnimationClip;
                        if (animationClip != null)
                        {
                            mobTr.animation.AddClip(animationClip, animationClip.name);
                        }
                    }
                    // Turns off the mob's collider, then shows the avatar and plays objectName,
                    // which loadAvatar requested as idle1.
                    mobTr.collider.enabled = false;
                    avatarObjTr.gameObject.SetActive(true);
                    mobTr.animation.Play(objectName);

                    // Set last, after the clips exist, so waiting coroutines and the panel's
                    // checks see a mob that can play run and idle1.
                    isResourceLoaded = true;
                }
                else
                {
                    Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
                }
            }
        }
    }
}
