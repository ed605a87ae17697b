/*
 * Shows one arena opponent. setup stores the ArenaSingleInfo, fills the level, name and rank
 * labels, and starts loading the avatar model with its win and idle1 clips into avatarTr. select
 * toggles isSelected and the tip panel and calls a PingPong helper whose ping plays win forward
 * and whose pong plays it backward and then queues idle1. unselect clears both flags and returns
 * the avatar to idle1. Because the loads finish later, the animation callback and OnEnable reapply
 * the selected pose.
 */
#region Header

using UnityEngine;
using System;
using PumpkinProtocols = Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using Fenbemex;

#endregion

public sealed class SingleArenaItem : NGUIExtraSubWidget {
  #region Fields

  /// <summary>
  /// 竞技排名字符串
  /// </summary>
  public UILabel arenaRankLab;

  /// <summary>
  /// 玩家名字
  /// </summary>
  public UILabel nameLab;

  /// <summary>
  /// 玩家等级
  /// </summary>
  public UILabel levelLab;

  /// <summary>
  /// 玩家战斗力
  /// </summary>
  public UILabel csLab;

  /// <summary>
  /// 气泡文字
  /// </summary>
  public UILabel bubbleLab;
  public UISprite bubbleSpr;

  /// <summary>
  /// 玩家头像
  /// </summary>
  public Transform avatarTr;

  /// <summary>
  /// 玩家信息面板
  /// </summary>
  public GameObject infoPanelGobj;

  /// <summary>
  /// 按钮
  /// </summary>
  public NGUIExtraButton thisBtn;

  /// <summary>
  /// 是否已选中
  /// </summary>
  public bool isSelected;

  /// <summary>
  /// 协议信息
  /// </summary>
  private PumpkinProtocols.ArenaSingleInfo singleArenaInfo;

  /// <summary>
  /// Created in setup; select and unselect use it, and their activeSelf guard holds them back until
  /// setup has activated the item.
  /// </summary>
  PingPong pingPongAniEvt;

  #endregion

  #region Properties

  /// <summary>
  /// 按钮
  /// </summary>
  public NGUIExtraButton ThisBtn {
    get {
      // Falls back to the button on this same object.
      if (thisBtn == null) {
        thisBtn = GetComponent<NGUIExtraButton>();
      }

      return thisBtn;
    }
  }

  /// <summary>
  /// 排名信息
  /// </summary>
  public PumpkinProtocols.ArenaSingleInfo TargetInfo {
    get {
      return singleArenaInfo;
    }
  }

  #endregion

  #region Methods

  public void setup(PumpkinProtocols.ArenaSingleInfo singleArenaInfo) {
    this.singleArenaInfo = singleArenaInfo;
    CachedGo.SetActive(true);

    pingPongAniEvt = new PingPong();
    pingPongAniEvt.onPing = () => {
      // Both actions return early while the avatar model has not loaded.
      if (avatarTr.childCount == 0) {
        return;
      }
      Transform aAvatarTrans = avatarTr.GetChild(0);
      // The ping plays win forward from 5% of its length.
      aAvatarTrans.animation["win"].normalizedTime = 0.05f;
      aAvatarTrans.animation["win"].speed = 1.0f;
      aAvatarTrans.animation.Play("win");
    };
    pingPongAniEvt.onPong = () => {
      if (avatarTr.childCount == 0) {
        return;
      }
      Transform aAvatarTrans = avatarTr.GetChild(0);
      // The pong plays win backward from 80% (speed -1) and queues idle1 with a 0.1 s fade.
      aAvatarTrans.animation["win"].normalizedTime = 0.8f;
      aAvatarTrans.animation["win"].speed = -1.0f;
      aAvatarTrans.animation.Play("win");
      aAvatarTrans.animation.CrossFadeQueued("idle1", 0.1f);
    };

    // The CS value is shown after a red label written in NGUI color markup.
    levelLab.text = "[ff1200]" + Util._("CS") + ":[-] " + singleArenaInfo.Cs;

    int rank = singleArenaInfo.Rank;

    // While the guide is active and the finished guide id is below this threshold, placeholders
    // stand in for the real name and rank.
    if ( Util.gameMan.guide.isGuideActivated &&
         Util.settingMan.finishedGuideId < 700012049
        ) {
      nameLab.text = "[ffd629]" + Util._("Arena Player");
      arenaRankLab.text = "[43ff3e]" + Util._("Total Rank") + ":[-] ??";
    } else {
      nameLab.text = "[ffd629]" + singleArenaInfo.MobAppearance.Name;
      // Rank is zero-based: Rank 0 is shown as 1.
      arenaRankLab.text = "[43ff3e]" + Util._("Total Rank") + ":[-] " + (rank + 1);
    }

    loadAvatar();
  }

  public void select() {
    if (!CachedGo.activeSelf)//不曾初始化
    {
      return;
    }
    // Toggling means that a second select deselects the item.
    isSelected = !isSelected;
    displayTipInfo(isSelected);
    pingPongAniEvt.call(true);
  }

  public void unselect() {
    if (!CachedGo.activeSelf)//不曾初始化
    {
      return;
    }
    isSelected = false;
    displayTipInfo(false);
    pingPongAniEvt.reset();
    // The avatar may not have loaded yet, in which case there is no child to reset.
    Transform aAvatarTrans = avatarTr.childCount > 0 ? avatarTr.GetChild(0) : null;
    // Stops every animation and returns the model to idle1.
    if (aAvatarTrans != null) {
      aAvatarTrans.animation.Play("idle1", PlayMode.StopAll);
    }
  }

  //--------*--------*--------*--------*--------*--------*--------*--------*-------

  protected override void initialize() {
    base.initialize();

    if (arenaRankLab == null) {
      arenaRankLab = getChildControl<UILabel>("lab_arena_rank");
    }

    if (bubbleLab == null) {
      bubbleLab = getChildControl<UILabel>("lab_bubble");
    }

    if (bubbleSpr == null) {
      bubbleSpr = getChildControl<UISprite>("spr_bubble");
    }

    if (infoPanelGobj == null) {
      // The tip panel is found by child lookup and hidden until selection.
      infoPanelGobj = MoeOfLegends.Util.getChildBone(CachedTr, "tip_info").gameObject;
    }

    displayTipInfo(false);

    if (nameLab == null) {
      nameLab = getChildControl<UILabel>("lab_name");
    }

    if (levelLab == null) {
      levelLab = getChildControl<UILabel>("lab_lv");
    }

    if (csLab == null) {
      csLab = getChildControl<UILabel>("lab_cs");
    }

    if (avatarTr == null) {
      avatarTr = MoeOfLegends.Util.getChildBone(CachedTr, "avatar_mob");
    }
  }

  protected override void starting() {
    base.starting();
  }

  protected override void terminate() {
    base.terminate();
  }
  #endregion

  internal void OnEnable() {
    // When the item is enabled again, the avatar's pose is restored to match isSelected.
    if (avatarTr.childCount > 0) {
      Transform aAvatarTrans = avatarTr.GetChild(0);
      aAvatarTrans.animation.Play(isSelected ? "win" : "idle1", PlayMode.StopAll);
    }
  }

  void displayTipInfo(bool toggle) {
    infoPanelGobj.gameObject.SetActive(toggle);
  }

  void loadAvatar() {
    // The avatar is hidden while its model loads.
    avatarTr.gameObject.SetActive(false);

    MobResourceConf.Info aMobInfo = Util.confMan.mobResourceConf.getInfoById(singleArenaInfo.MobAppearance.BodyResId);
    Util.resMan.loadResource("prefabs/characters/" + aMobInfo.filename, aMobInfo.objectName, typeof(MOLMob),
      0, MoeOfLegends.Util.onUIAvatarLoaded, avatarTr, "Small");

    // The win and idle1 clips come from the same bundle, and both go through the callback below.
    Util.resMan.loadResource("prefabs/animations/" + aMobInfo.animFilename, "win", typeof(AnimationClip),
      0, onUIAvatarAnimationLoaded, avatarTr, "Small");

    Util.resMan.loadResource("prefabs/animations/" + aMobInfo.animFilename, "idle1", typeof(AnimationClip),
      0, onUIAvatarAnimationLoaded, avatarTr, "Small");

  }

  public void onUIAvatarAnimationLoaded(AssetBundle assetBundle, UnityEngine.Object asset,
    string url, string objectName, Type type, int version, object userData,
    string resGroup, float progress, string error) {
    if (progress >= 1.0f) {
      AnimationClip aAnim = asset as AnimationClip;
      if (aAnim != null) {
        if (avatarTr) {
          // The shared handler sets up the clip first; after that, the model's collider is turned
          // off, and win plays if the item was selected before the clip arrived.
          MoeOfLegends.Util.onUIAvatarAnimationLoaded(assetBundle, asset, url,
            objectName, type, version, userData,
            resGroup, progress, error);


          Transform aAvatarTrans = avatarTr.GetChild(0);
          aAvatarTrans.collider.enabled = false;
          if (isSelected) {
            aAvatarTrans.animation.Play("win", PlayMode.StopAll);
          }
        }
      } else {
        Debug.LogError(String.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
      }
    }
  }
}
