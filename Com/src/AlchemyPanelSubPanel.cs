/*
 * Runs one side of the alchemy window. It shows the token balance and the cost, output and
 * remaining daily uses from the alchemy table, sends a TokenAlchemyRequest when the convert button
 * is pressed and refreshes from the TOKEN_ALCHEMY_RES reply. tokenType is the token produced, and
 * tokenAlchemyType is the token read as the number of uses. The owner must call setup with its
 * ordered bottom tips, which refreshAlchemyDisplayData checks before filling the normal display.
 * Avatar model and clips load asynchronously from starting(), and guide reactions go out through
 * the delegates the owner assigns.
 */
using UnityEngine;

using TokenAlchemyConfInfo = TokenAlchemyConf.Info;

using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using TokenType = MOLTokens.TokenType;
using Fenbemex.ExMethod.Collection;

using MOLUtil = MoeOfLegends.Util;
using MobResourceConfInfo = MobResourceConf.Info;
using VipInfoConfInfo = PlayerVipConf.Info;
using Fenbemex.ExMethod.IOSSafeLinq;

public sealed class AlchemyPanelSubPanel : NGUIExtraSubWidget
{
  /// <summary>
  /// One blocking state: when cond returns true, otherAct runs on this sub-panel, the convert
  /// button is disabled and tipTxt replaces the remaining-count text. A tip with a null cond is
  /// skipped.
  /// </summary>
  public struct BottomTipText
  {
    public string tipTxt;
    public System.Action<AlchemyPanelSubPanel> otherAct;
    public System.Func<bool> cond;
  }

  public NGUIExtraButton convertBtn;

  public UILabel canGotLab;
  public UILabel priceLab;
  public UILabel priceStaticLab;//价格静态

  public UILabel canGotStaticLab;//静态符石

  public UILabel remainingCountLab;

  public UISprite bubbleSpr;
  public UILabel bubbleTxtLab;

  public Transform avatarTr;

  public NGUIExtraButton avatarBtn;

  public string guideDefaultDialogueStr;
  public string guideClickDialogueStr;
  public string guideEmptyMageDialogueStr;

  public GameObject critGobj;
  public GameObject goldIconGobj;
  public GameObject silverIconGobj;
  public GameObject alchemyPanelGO;

  public TokenType tokenType;
  /// <summary>
  /// Compared with the VIP daily silver allowance when it is USED_GATHER_SILVER_COIN_COUNT,
  /// otherwise with MOLTokens.MAX_VALUE.
  /// </summary>
  public TokenType tokenAlchemyType;
  /// <summary>
  /// Table row for the current level, use count and token type. It keeps its previous value, or
  /// null, when no row matches, and its price and output feed the display and the gold check.
  /// </summary>
  public TokenAlchemyConfInfo currTokenConfInfo;

  /// <summary>
  /// Assigned by the owning panel; each is null-checked before it is invoked.
  /// </summary>
  public System.Action<AlchemyPanelSubPanel> onGuideRoleClick;
  public System.Action<AlchemyPanelSubPanel> onGuideRoleEmptyMagic;
  public System.Action<AlchemyPanelSubPanel> onClickConvertBtn;
  public System.Action<AlchemyPanelSubPanel> onAlchemyComplete;

  /// <summary>
  /// 点金古籍资源粒子特效(升级版)
  /// </summary>
  public GameObject alchemyFx;

  /// <summary>
  /// 点金古籍资源暴击粒子特效(升级版)
  /// </summary>
  public GameObject alchemyCritFx;

  ///内部使用不在unity编辑器上拖动
  public Animation mobAni;

  ///from mob.xlxs
  public int resourceId;

  /// <summary>
  /// Null until setup, and refreshAlchemyDisplayData returns early while it is null.
  /// </summary>
  private BottomTipText[] bottomTipTexts;
  /// <summary>
  /// Token type of a request in flight, or -1 when none; onTokenAlchemyResponse ignores replies
  /// that do not match it.
  /// </summary>
  int requestAlchemyType = -1;
  /// <summary>
  /// Use count at the last handled alchemy. Comparing it with the current count tells whether the
  /// count moved, which gates effects and onAlchemyComplete.
  /// </summary>
  int lastTokenNum;

  public void setup(GameObject alchemyGO, BottomTipText[] tipTxt)
  {
    alchemyPanelGO = alchemyGO;
    bottomTipTexts = tipTxt;

    alchemyFx.gameObject.SetActive(true);
    alchemyCritFx.gameObject.SetActive(true);
    // Objects are activated and their particles stopped, so the first refresh does not show a
    // burst.
    alchemyFx.transform.StopAllChildParticle();
    alchemyCritFx.transform.StopAllChildParticle();

    // isCrit and alchemyComplete are false here, so no particle object is toggled.
    refreshAlchemyDisplayData(false, false, true);
  }

  /// <summary>
  /// For the silver-use count the limit comes from the player's current VIP row. For example, with
  /// an allowance of 10 and a count of 10 it returns true.
  /// </summary>
  public bool isTokenCountMax(TokenType type)
  {
    if (type == TokenType.USED_GATHER_SILVER_COIN_COUNT)
    {
      var vipInfo = MOLUtil.confMan.playerVipConf.getInfoByVip(MOLUtil.gameMan.tokens.getVipLevel());

      return MOLUtil.gameMan.tokens.values[(int)(type)] >= vipInfo.dailyAlchemySilverCoins;
    }
    else
    {
      return MOLUtil.gameMan.tokens.values[(int)(type)] >= MOLTokens.MAX_VALUE[(int)(type)];
    }
  }

  /// <summary>
  /// Clamps the count into 0..max-1 so it can serve as the table's times key. With max 5, a count
  /// of 7 gives 4 and -1 gives 0, and a max of 0 still yields 0.
  /// </summary>
  public int getSafeAlchemyCount(TokenType type)
  {
    var n = (int)(MOLUtil.gameMan.tokens.values[(int)(type)]);
    var max = (int)(MOLTokens.MAX_VALUE[(int)(type)]);

    return System.Math.Max(System.Math.Min(n, max - 1), 0);
  }

  protected override void starting()
  {
    base.starting();
    // Baseline for the first comparison in onTokenAlchemyResponse.
    lastTokenNum = (int)MOLUtil.gameMan.tokens.values[(int)(tokenAlchemyType)];
    loadGuideModel();
  }
  
  
  /// <summary>
  /// Each time the object is enabled, the result effects are hidden and every animated transform
  /// yielded from avatarTr plays idle1.
  /// </summary>
  void OnEnable()
  {
    alchemyFx.gameObject.SetActive(false);
    alchemyCritFx.gameObject.SetActive(false);

    avatarTr.ToEnumerableT()
            .Where(m => m.animation != null)
            .ForEach(m => m.animation.Play("idle1"));
    refreshRemainingFx();
  }

  void refreshRemainingFx()
  {
    // OnEnable can call this before the button is assigned.
    if (convertBtn == null)
    {
      return;
    }

    var vipInfo = MOLUtil.confMan.playerVipConf.getInfoByVip(MOLUtil.gameMan.tokens.getVipLevel());
    // Allowance 10 with count 7 gives 3, so eff1 shows; it hides at 0 or below.
    var remainingCount = (vipInfo.dailyAlchemySilverCoins - MOLUtil.gameMan.tokens.values[(int)(tokenAlchemyType)]);
    convertBtn.transform.FindAllChild("eff1").SetActive(remainingCount > 0);
  }

  /// <summary>
  /// Refreshes eff1, looks up the table row, replays a burst on completion and swaps to the
  /// empty-magic line at the limit. It then either applies the first matching bottom tip and stops,
  /// or fills price, output, remaining and free counts.
  /// </summary>
  void refreshAlchemyDisplayData(bool isCrit, bool alchemyComplete, bool isRefreshRemainingFx = true)
  {
    if (isRefreshRemainingFx)
    {
      refreshRemainingFx();
    }

    if (bottomTipTexts == null)
    {
      return;
    }

    // Key from hero level, clamped use count and produced token; for example, level 30 with count
    // 3 looks up times 3 at level 30.
    var infoJoin = new TokenAlchemyConf.JoinKey(MOLUtil.gameMan.hero.level, getSafeAlchemyCount(tokenAlchemyType), (int)tokenType);
    if (MOLUtil.confMan.tokenAlchemyConf.getJoinMap().ContainsKey(infoJoin))
    {
      currTokenConfInfo = MOLUtil.confMan.tokenAlchemyConf.getInfoByJoin(infoJoin);
    }
    else
    {
      // No row: currTokenConfInfo keeps its previous value and the key details are logged.
      Debug.LogError("Not find alchemy table data: roleLv: " + infoJoin.roleLevel + " times: " + infoJoin.times + " tokenType: " + infoJoin.tokenType);
      Debug.LogError("Times max: " + MOLTokens.MAX_VALUE[(int)(TokenType.USED_GATHER_SILVER_COIN_COUNT)]);
      Debug.LogError("TokenType: " + tokenType);
    }

    if (alchemyComplete)
    {
      if (isCrit)
      {
        // Deactivating and reactivating restarts the effect even if it was already active.
        alchemyCritFx.gameObject.SetActive(false);
        alchemyCritFx.gameObject.SetActive(true);
      }
      else
      {
        alchemyFx.gameObject.SetActive(false);
        // Same restart for the normal burst.
        alchemyFx.gameObject.SetActive(true);
      }
    }

    if (isTokenCountMax(tokenAlchemyType))
    {
      // The replaced line stays until AlchemyPanel.starting assigns the default again.
      guideDefaultDialogueStr = guideEmptyMageDialogueStr;
    }

    // Balance only, with the other values at -1: the icons hide and the button is disabled unless
    // the code below fills the values.
    refreshTextInfo(MOLUtil.gameMan.tokens.values[(int)(tokenType)]);

    // The first tip whose cond is true wins, and the return skips the normal display.
    foreach (var m in bottomTipTexts)
    {
      if (m.cond == null || !m.cond())
      {
        continue;
      }

      if (m.otherAct != null)
      {
        m.otherAct(this);
      }

      convertBtn.Enable = false;
      remainingCountLab.text = m.tipTxt;
      return;
    }

    var vipInfo = MOLUtil.confMan.playerVipConf.getInfoByVip(MOLUtil.gameMan.tokens.getVipLevel());
    // Daily total: the VIP silver allowance on the silver coin side, otherwise MOLTokens.MAX_VALUE
    // of the count token.
    var times = tokenType == TokenType.SILVER_COIN ? vipInfo.dailyAlchemySilverCoins : MOLTokens.MAX_VALUE[(int)(tokenAlchemyType)];
    // Remaining is total minus used. Free uses left are getFreePriceMaximumNumber minus used,
    // floored at 0: 3 free with 1 used leaves 2.
    refreshTextInfo(MOLUtil.gameMan.tokens.values[(int)(tokenType)], currTokenConfInfo.output, currTokenConfInfo.price,
                    times - MOLUtil.gameMan.tokens.values[(int)(tokenAlchemyType)],
                    System.Math.Max(getFreePriceMaximumNumber() - (int)(MOLUtil.gameMan.tokens.values[(int)(tokenAlchemyType)]), 0));
  }

  /// <summary>
  /// -1 means no value: a -1 price or output hides the gold or silver icon and prints "--". Icons
  /// are set before the zero-remaining reset below, so they follow the values passed in.
  /// </summary>
  void refreshTextInfo(long ownNum, long canGotNum = -1, long price = -1, long remainingNum = -1, int remainingFreeNum = 0)
  {
    if (price == -1)
    {
      goldIconGobj.SetActive(false);
    }
    else
    {
      goldIconGobj.SetActive(true);
    }

    if (canGotNum == -1)
    {
      silverIconGobj.SetActive(false);
    }
    else
    {
      silverIconGobj.SetActive(true);
    }

    // With none remaining, price and output are blanked and the finished message replaces the
    // remaining text.
    if (remainingNum == 0)
    {
      price = -1;
      canGotNum = -1;
      remainingCountLab.text = string.Format(MOLUtil._("{0} magic today has been finished"), MOLTokens.getTokenName(tokenType));
    }

    // Price 0 renders as the Free text, the free count and the Times text; other prices print as
    // numbers.
    var priceStr = price == 0 ? string.Format("{0}{1}{2}", MOLUtil._("Free"), OtherExMethod.ToString(remainingFreeNum, F.HideZero), MOLUtil._("Times")) : price.ToString();
    priceStaticLab.text = MOLUtil._("Cast cost:");
    // The brackets are NGUI color markup around the value.
    priceLab.text = string.Format("[52a7ff]{0}[-]", price == -1 ? "--" : priceStr);
    canGotStaticLab.text = MOLUtil._("Obtained:");
    canGotLab.text = string.Format("[52a7ff]{0}[-]", canGotNum == -1 ? "--" : canGotNum.ToString());
    if (remainingNum != 0)
    {
      remainingCountLab.text = string.Format("{0}[43ff3e]{1}[-]", MOLUtil._("Remaining:"), remainingNum == -1 ? "--" : remainingNum.ToString());
    }

    // The button stays enabled only while a positive or otherwise known remaining count exists.
    if (remainingNum == 0 || remainingNum == -1)
    {
      convertBtn.Enable = false;
    }
    else
    {
      convertBtn.Enable = true;
    }
  }

  /// <summary>
  /// Loads the mob model under avatarTr, then requests joy, shy, but and idle1 from the mob's
  /// animation file. Each clip is routed to onUIAvatarAnimationLoaded with avatarTr as userData.
  /// </summary>
  void loadGuideModel()
  {
    var mInfo = MOLUtil.confMan.mobResourceConf.getInfoById(this.resourceId);
    //mob
    MOLUtil.resMan.loadResource("prefabs/characters/" + mInfo.filename, mInfo.objectName,
                                      typeof(MOLMob), 0,
                                      new ResourceMan.LoadingCallback(MOLUtil.onUIAvatarLoaded),
                                      avatarTr, "Small", false, false);
    //animation
    MOLUtil.resMan.loadResource("prefabs/animations/" + mInfo.animFilename, "joy",
                                typeof(AnimationClip), 0,
                                new ResourceMan.LoadingCallback(this.onUIAvatarAnimationLoaded),
                                avatarTr, "Small", false, false);
    MOLUtil.resMan.loadResource("prefabs/animations/" + mInfo.animFilename, "shy",
                                typeof(AnimationClip), 0,
                                new ResourceMan.LoadingCallback(this.onUIAvatarAnimationLoaded),
                                avatarTr, "Small", false, false);
    MOLUtil.resMan.loadResource("prefabs/animations/" + mInfo.animFilename, "but",
                                typeof(AnimationClip), 0,
                                new ResourceMan.LoadingCallback(this.onUIAvatarAnimationLoaded),
                                avatarTr, "Small", false, false);
    MOLUtil.resMan.loadResource("prefabs/animations/" + mInfo.animFilename, "idle1",
                                typeof(AnimationClip), 0,
                                new ResourceMan.LoadingCallback(this.onUIAvatarAnimationLoaded),
                                avatarTr, "Small", false, false);
  }

  /// <summary>
  /// Walks times from 0 upward at the hero's level while the row's price is 0. If times 0 and 1
  /// cost 0 and times 2 costs 20, it returns 2; the loop ends only on a row with a nonzero price.
  /// </summary>
  int getFreePriceMaximumNumber()
  {
    var nowTimes = 0;
    while (true)
    {
      var info = new TokenAlchemyConf.JoinKey(MOLUtil.gameMan.hero.level,
                                              nowTimes, (int)tokenType);
      var price = MOLUtil.confMan.tokenAlchemyConf.getInfoByJoin(info);
      if (price.price != 0)
        break;
      nowTimes++;
    }
    return nowTimes;
  }

  public void onUIAvatarAnimationLoaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, System.Type type,
                                        int version, object userData, string resGroup, float progress, string error)
  {
    // Acts only once loading is complete, and then only for a clip with a loaded child under the
    // avatar transform.
    if (progress >= 1.0f)
    {
      var animClip = asset as AnimationClip;
      if (animClip != null)
      {
        var parentTransform = userData as Transform;

        // The second test uses Unity's overloaded bool, which is false for a destroyed object.
        if (parentTransform != null && parentTransform && parentTransform.childCount > 0)
        {
          parentTransform.gameObject.SetActive(true);

          var transChild = parentTransform.GetChild(0);

          //animation
          transChild.animation.AddClip(animClip, animClip.name);
          // idle1 starts only when nothing is playing, so a reaction already running is not cut
          // off.
          if (animClip.name == "idle1" && !transChild.animation.isPlaying)
          {
            transChild.animation.Play(animClip.name);
          }
          if (animClip.name == "shy")
          {
            // shy and joy are set to play once, while but loops.
            transChild.animation["shy"].wrapMode = WrapMode.Default;
          }

          if (animClip.name == "joy")
          {
            transChild.animation["joy"].wrapMode = WrapMode.Default;
          }

          if (animClip.name == "but")
          {
            transChild.animation["but"].wrapMode = WrapMode.Loop;
            // When but arrives and the count is already at its limit, the empty-magic reaction
            // fires immediately, since that reaction plays but.
            if (isTokenCountMax(tokenAlchemyType) && onGuideRoleEmptyMagic != null)
            {
              onGuideRoleEmptyMagic(this);
            }
          }

          // Each loaded clip sets mobAni, so owner callbacks that use it need at least one clip
          // loaded.
          mobAni = transChild.animation;
          transChild.collider.enabled = false;
        }
      }
      else
      {
        Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
      }
    }
  }

  /// <summary>
  /// Checks run in order. Too little gold opens the recharge flow parented to the owning window,
  /// and an alchemy already in progress is ignored. Otherwise the owner is notified, the request
  /// sent and ALCHEMY_OPERATION marked with 5.0f.
  /// </summary>
  void onBtnConvertClicked(NGUIExtraControl sender)
  {
    if (MOLUtil.gameMan.tokens.values[(int)TokenType.GOLD_COIN] < currTokenConfInfo.price)
    {
      MOLUtil.gameMan.tokens.onNoMoreGoldCoins(w => (w as RechargePanel).setParent(alchemyPanelGO));
      return;
    }

    if (MOLUtil.gameMan.isDoing(GameMan.DoingThing.ALCHEMY_OPERATION))
    {
      return;
    }

    if (onClickConvertBtn != null)
    {
      onClickConvertBtn(this);
    }
    // Recorded before sending so the reply can be matched to this sub-panel.
    requestAlchemyType = (int)tokenAlchemyType;

    var request = new TokenAlchemyRequest();
    request.TokenType = (int)tokenType;
    MOLUtil.gameMan.msgMan.send(request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyRequest>(null));
    MOLUtil.gameMan.setDoing(GameMan.DoingThing.ALCHEMY_OPERATION, 5.0f);
  }

  void onAvatarButtonClicked(NGUIExtraControl sender)
  {
    if (onGuideRoleClick != null)
    {
      onGuideRoleClick(this);
    }
  }

  protected override void initialize()
  {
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
    // Each sub-panel subscribes to both messages, and the handlers filter by token type
    // themselves.
    MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotifyResponse, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
    MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_ALCHEMY_RES, this.onTokenAlchemyResponse, ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyResponse>().deserialize);
  }

  private void unregisterNetworkMessage()
  {
    // Skips removal when gameMan or its message manager no longer exists.
    if (MoeOfLegends.Util.gameMan == null || MoeOfLegends.Util.gameMan.msgMan == null)
    {
      return;
    }
    MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotifyResponse, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
    MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_ALCHEMY_RES, this.onTokenAlchemyResponse, ThriftSerializerPool.getInstance().getSerializer<TokenAlchemyResponse>().deserialize, true);
  }

  bool onTokenNotifyResponse(byte majorId, int minorId, object msg)
  {
    var tokenNotifyObj = msg as TokenNotify;

    var tokenList = tokenNotifyObj.Tokens.ConvertAll(m => (TokenType)(m.Type));
    // Fires only when the notification lists both the produced and the count token and the count
    // is at its limit.
    if (tokenList.Contains(tokenType) && tokenList.Contains(tokenAlchemyType)
      && isTokenCountMax(tokenAlchemyType) && onGuideRoleEmptyMagic != null)
    {
      onGuideRoleEmptyMagic(this);
    }
    return true;
  }

  bool onTokenAlchemyResponse(byte majorId, int minorId, object msg)
  {
    // Also drops any later reply once one has been handled, because the pending type is reset to
    // -1.
    if (requestAlchemyType != (int)tokenAlchemyType)
    {
      return true;
    }

    var responseObj = msg as TokenAlchemyResponse;
    requestAlchemyType = -1;

    // OK and NO_MORE_COUNT refresh the display; any other code changes nothing.
    if (responseObj.ErrorCode == TokenAlchemyErrorCode.OK || responseObj.ErrorCode == TokenAlchemyErrorCode.NO_MORE_COUNT)
    {
      // Current use count, compared with lastTokenNum to tell whether this reply changed it.
      var lastCount = (int)MOLUtil.gameMan.tokens.values[(int)tokenAlchemyType];

      long vcalue = 0;
      int level = 0;
      VipInfoConfInfo vipInfo = null;
      // Only vipInfo is used here; a null result leads to the limit notice below.
      MOLUtil.gameMan.tokens.getNextVipLevel(v => v.dailyAlchemySilverCoins, out vcalue, out level, out vipInfo);

      var currentVipInfo = MOLUtil.confMan.playerVipConf.getInfoByVip(MOLUtil.gameMan.tokens.getVipLevel());
      var ownCount = MOLUtil.gameMan.tokens.values[(int)tokenAlchemyType];
      // Total uses: the VIP allowance for the silver-use count, otherwise the number of free uses.
      var times = tokenAlchemyType == TokenType.USED_GATHER_SILVER_COIN_COUNT ? currentVipInfo.dailyAlchemySilverCoins : getFreePriceMaximumNumber();
      refreshTextInfo(MOLUtil.gameMan.tokens.values[(int)tokenType],
                      currTokenConfInfo.output, currTokenConfInfo.price,
                      times - MOLUtil.gameMan.tokens.values[(int)tokenAlchemyType], 0);

      if (ownCount >= currentVipInfo.dailyAlchemySilverCoins && tokenAlchemyType == TokenType.USED_GATHER_SILVER_COIN_COUNT)
      {
        if (vipInfo == null)
        {
          MOLUtil.nguiExtraMan.uiNotice.showNotice(MOLUtil._("Practice today can buy silver number has reached its limit"), Color.clear, Color.clear);
        }
        // Full refresh with the eff1 refresh skipped and run explicitly after. The burst plays
        // only if the count moved, and lastTokenNum is left unchanged in this branch.
        refreshAlchemyDisplayData(responseObj.IsCrit, lastCount != lastTokenNum, false);
        refreshRemainingFx();
      }
      else if (responseObj.ErrorCode == TokenAlchemyErrorCode.NO_MORE_COUNT)
      {
        MOLUtil.nguiExtraMan.uiNotice.showNotice(MOLUtil._("You have no more count today"), Color.clear, Color.clear);
      }
      else
      {
        // Normal success: notify the owner and replay the burst only when the count moved, then
        // store it as the new baseline.
        if (onAlchemyComplete != null && lastCount != lastTokenNum)
        {
          onAlchemyComplete(this);
        }
        refreshAlchemyDisplayData(responseObj.IsCrit, lastCount != lastTokenNum);
        lastTokenNum = lastCount;
      }
    }
    return true;
  }
}
