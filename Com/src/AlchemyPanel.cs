/*
 * Drives a two-sided alchemy window. Its left and right sub-panels are matched by index to the
 * first and second entries of the dialogue, required-level and unlock-condition arrays. starting()
 * gives each sub-panel its guide lines, reaction delegates and an ordered list of bottom tips.
 * initialize() creates the two bubble effects and the speaker toggle and subscribes to token
 * notifications, and terminate() unsubscribes. A looping bubble cycles default lines between the
 * sub-panels, while restartEventBubble pauses it to show a one-off line, and the loop restarts
 * when that line hides.
 */
using UnityEngine;

using Fenbemex.ExMethod.IOSSafeLinq;
using Fenbemex;
using Fenbemex.ExMethod.Collection;

using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using MoeOfLegends;



public sealed class AlchemyPanel : NGUIExtraWidget
{
  /// <summary>
  /// 等级 22 开启银币点金功能
  /// </summary>
  const int GATHER_SILVER_COINS_REQUIRE_ROLE_LEVEL = 22;

  /// <summary>
  /// 等级 40 开启荣誉点金功能
  /// </summary>
  const int GATHER_HONOR_REQUIRE_ROLE_LEVEL = 40;

  /// <summary>
  /// Index 0 goes to leftSubPanel and index 1 to rightSubPanel, becoming each sub-panel's
  /// guideDefaultDialogueStr, the line the looping bubble shows.
  /// </summary>
  readonly string[] GUIDE_DEFAULT_DIALOGUE_ARR =
    new string[] { MoeOfLegends.Util._("Alchemy can achieve the dream, if you feel not enough money, I can provide you with refining silver"),
                   MoeOfLegends.Util._("Alchemical magic can achieve your wish, I can give you a secretly refining honor") };
  /// <summary>
  /// Copied to guideEmptyMageDialogueStr. A sub-panel swaps it into guideDefaultDialogueStr once
  /// its daily count is at the limit, and onGuideRoleEmptyMagic shows it.
  /// </summary>
  readonly string[] GUIDE_EMPTY_MAGE_DIALOGUE_ARR =
    new string[] { MoeOfLegends.Util._("There is no magic tomorrow to recover, please be patient"), MoeOfLegends.Util._("Today is dead, so I lay down to sleep, tomorrow for you") };
  /// <summary>
  /// Shown in an event bubble when the player clicks a sub-panel's avatar.
  /// </summary>
  readonly string[] GUIDE_CLICK_DIALOGUE_ARR = new string[] { MoeOfLegends.Util._("Do not be so"), MoeOfLegends.Util._("Strange feeling") };

  public NGUIExtraButton closeBtn;
  public AlchemyPanelSubPanel leftSubPanel;
  public AlchemyPanelSubPanel rightSubPanel;

  /// <summary>
  /// Window that was active before this panel: setup hides it and closing re-shows it, so it is
  /// restored only if setup ran.
  /// </summary>
  GameObject parentGO;

  /// <summary>
  /// Shared by the loop bubble's chooser and onUIBubbleLoaded to pick which sub-panel speaks next.
  /// </summary>
  PingPong<AlchemyPanelSubPanel> currSayRoleToggle;
  BubbleEffect loopBubbleEffect;
  /// <summary>
  /// Started only from restartEventBubble; its hide callback hands speech back to the loop bubble.
  /// </summary>
  BubbleEffect eventBubbleEffect;

  UILabel goldLabel;
  UILabel silverLabel;

  public void setup(GameObject parent)
  {
    parentGO = parent;
    parentGO.SetActive(false);
  }

  protected override void starting()
  {
    base.starting();
    // The labels are looked up in initialize(), so this depends on initialize having run first.
    silverLabel.text = MoeOfLegends.Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SILVER_COIN].ToString();
    goldLabel.text = MoeOfLegends.Util.gameMan.tokens.values[(int)MOLTokens.TokenType.GOLD_COIN].ToString();

    var subPanelArr = new AlchemyPanelSubPanel[] { leftSubPanel, rightSubPanel };
    var requireLvArr = new int[] { GATHER_SILVER_COINS_REQUIRE_ROLE_LEVEL, GATHER_HONOR_REQUIRE_ROLE_LEVEL };
    var conditionArr = new System.Func<bool>[]
    {
      () => !MoeOfLegends.Util.gameMan.isAlchemyGoldCoinUnlocked(),
      () => !MoeOfLegends.Util.gameMan.isAlchemyHonorUnlocked()
    };
    // Each pass wires one sub-panel, so subPanelArr and the three index-matched arrays must keep
    // the same order and length.
    for (var i = 0; i < subPanelArr.Length; i++)
    {
      // NOTE
      // 这里为啥用个 tmpSubPanel 而不是直接用 subPanelArr[i]
      // 你会发现 隐式的 函数闭包!!
      // 而且是用 引用作为函数参数 穿过的闭包
      // 而且这段代码 绝对不会在闭包外 再修改这个变量
      var tmpSubPanel = subPanelArr[i];

      //----------------引导数据初始化----------------------------

      //text
      tmpSubPanel.guideClickDialogueStr = GUIDE_CLICK_DIALOGUE_ARR[i];
      tmpSubPanel.guideDefaultDialogueStr = GUIDE_DEFAULT_DIALOGUE_ARR[i];
      tmpSubPanel.guideEmptyMageDialogueStr = GUIDE_EMPTY_MAGE_DIALOGUE_ARR[i];
      //action
      tmpSubPanel.onGuideRoleClick = (subPanel) =>
      {
        // restartEventBubble drops the request while an event bubble is still running, but the
        // animation below plays regardless.
        restartEventBubble(subPanel, subPanel.guideClickDialogueStr);
        subPanel.mobAni.Play("shy", PlayMode.StopAll);

        // After the shy reaction, queue the looping 'but' when the daily count is used up,
        // otherwise go back to idle1.
        if(subPanel.isTokenCountMax(tmpSubPanel.tokenAlchemyType))
        {
          subPanel.mobAni.PlayQueued("but", QueueMode.CompleteOthers);
        }
        else
        {
          subPanel.mobAni.PlayQueued("idle1", QueueMode.CompleteOthers);
        }
      };
      tmpSubPanel.onGuideRoleEmptyMagic = (subPanel) =>
      {
        restartEventBubble(subPanel, subPanel.guideEmptyMageDialogueStr);
        subPanel.mobAni.Play("but", PlayMode.StopAll);
      };
      tmpSubPanel.onClickConvertBtn = (subPanel) =>
      {
        // Briefly interrupts the looping bubble when the convert button is pressed.
        loopBubbleEffect.stopMoment(0.1f, 2f);
      };
      tmpSubPanel.onAlchemyComplete = (subPanel) =>
      {
        // Plays joy, then queues but or idle1 using the same daily-limit test as the avatar click.
        subPanel.mobAni.Play("joy", PlayMode.StopAll);

        if(subPanel.isTokenCountMax(tmpSubPanel.tokenAlchemyType))
        {
          subPanel.mobAni.PlayQueued("but", QueueMode.CompleteOthers);
        }
        else
        {
          subPanel.mobAni.PlayQueued("idle1", QueueMode.CompleteOthers);
        }
      };

      var tokenName = MOLTokens.getTokenName(tmpSubPanel.tokenType);
      // Order matters: the sub-panel applies only the first tip whose cond is true, disabling the
      // convert button and showing that tip's text. The third tip covers a sub-panel with no
      // matching alchemy table row.
      var bottomTipTexts = new AlchemyPanelSubPanel.BottomTipText[]
      {
        new AlchemyPanelSubPanel.BottomTipText {
          // Comparing token names detects the honor side, which gets a fixed message. Any other
          // token is formatted with its name and level, for example the silver side with
          // requireLvArr[0] = 22.
          tipTxt = tokenName == MOLTokens.getTokenName(MOLTokens.TokenType.HONOR) ?
                                MoeOfLegends.Util._("Refining the honor is about to open") :
                                string.Format(MoeOfLegends.Util._("Gather {0} require level {1}"), tokenName, requireLvArr[i]),
          cond = conditionArr[i],
          otherAct = subPan =>
          {
            // Locked state: swaps the button frame sprite and hides the eff1 effect child.
            subPan.convertBtn.frameSpr.spriteName = "ui_spr_lianjinsuo";
            subPan.convertBtn.transform.FindAllChild("eff1").SetActive(false);
          }
        },
        new AlchemyPanelSubPanel.BottomTipText {
          tipTxt = string.Format(MoeOfLegends.Util._("{0} magic today has been finished"), tokenName),
          cond = () => tmpSubPanel.isTokenCountMax(tmpSubPanel.tokenAlchemyType),
          otherAct = subPan => subPan.convertBtn.transform.FindAllChild("eff1").SetActive(false)
        },
        new AlchemyPanelSubPanel.BottomTipText {
          tipTxt = string.Format(MoeOfLegends.Util._("{0} magic today has been finished"), tokenName),
          cond = () => tmpSubPanel.currTokenConfInfo == null,
          otherAct = subPan => subPan.convertBtn.transform.FindAllChild("eff1").SetActive(false)
        }
      };
      // setup stores the tips and refreshes at once, so the dialogue strings and delegates above
      // must be assigned before this call.
      tmpSubPanel.setup(this.gameObject, bottomTipTexts);
    }

    // The loop bubble gets both sub-panels' sprites and labels. Its chooser takes the next speaker
    // from currSayRoleToggle and returns that panel's sprite and label pair.
    loopBubbleEffect.init(System.Array.ConvertAll(subPanelArr, m => m.bubbleSpr), System.Array.ConvertAll(subPanelArr, m => m.bubbleTxtLab),
                          arr => {
                            var t = currSayRoleToggle.call(false);
                            return BubbleEffect.BubbleSct.Get(t.bubbleSpr, t.bubbleTxtLab);
                          });
    loopBubbleEffect.start();
  }

  internal override void closing()
  {
    // Only restores parentGO when setup stored one.
    base.closing();
    // resume the parent action status
    if (parentGO != null)
      parentGO.SetActive(true);
  }

  internal override void pushing( bool isIn, float delay )
  {
    base.pushing( isIn, delay );
  }

  internal override void popping( bool isIn, float delay )
  {
    base.popping( isIn, delay );
  }

  internal override void fixedUpdate()
  {
    base.fixedUpdate();
    // Both bubble effects advance only here.
    loopBubbleEffect.update();
    eventBubbleEffect.update();
  }

  /// <summary>
  /// Shows a one-off line over one sub-panel and drops the request if an event bubble is already
  /// running. Otherwise it stops the loop bubble, and in the stop callback resets the event bubble,
  /// points it at this sub-panel's sprite and label, sets the text and starts it.
  /// </summary>
  private void restartEventBubble(AlchemyPanelSubPanel subPanel, string tipTxt)
  {
    if(eventBubbleEffect.isStart())
    {
      return;
    }

    loopBubbleEffect.stop(0.4f, () => {
                                  eventBubbleEffect.reset();
                                  eventBubbleEffect.init(new UISprite[] { subPanel.bubbleSpr }, new UILabel[] { subPanel.bubbleTxtLab } );
                                  eventBubbleEffect.onBubbleDisplay = (spr, lab) => lab.text = tipTxt;
                                  eventBubbleEffect.start();
                                });
  }

  void onBtnCloseClicked(NGUIExtraControl sender)
  {
    MoeOfLegends.Util.nguiExtraMan.destroyWidget(this);
  }

  protected override void initialize()
  {
    base.initialize();
    goldLabel = getChildControl<UILabel>("lab_gold");
    silverLabel = getChildControl<UILabel>("lab_silver");
    // Built from the inspector-assigned sub-panels before starting() needs it.
    currSayRoleToggle = new PingPong<AlchemyPanelSubPanel>(leftSubPanel, rightSubPanel);
    // The loop bubble fills its label from the next speaker's default line; the event bubble's
    // hide callback restarts the loop.
    loopBubbleEffect = new BubbleEffect { onBubbleDisplay = onUIBubbleLoaded };
    eventBubbleEffect = new BubbleEffect(false) { onBubbleHide = onUIBubbleAlchemyLoaded };
    registerNetworkMessage();
  }

  protected override void terminate()
  {
    // Unsubscribes before the base teardown, pairing with the subscription made in initialize.
    unregisterNetworkMessage();
    base.terminate();
  }

  private void registerNetworkMessage()
  {
    // The same major id, minor id, handler and deserializer must be passed to
    // removeMessageCallback in unregisterNetworkMessage.
    MoeOfLegends.Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize);
  }

  private void unregisterNetworkMessage()
  {
    // Skips removal when gameMan or its message manager no longer exists.
    if (MoeOfLegends.Util.gameMan == null || MoeOfLegends.Util.gameMan.msgMan == null)
    {
      return;
    }
    MoeOfLegends.Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.TOKEN_NTF, this.onTokenNotify, ThriftSerializerPool.getInstance().getSerializer<TokenNotify>().deserialize, true);
  }

  /// <summary>
  /// Ignores the message body and rereads both balances from gameMan.tokens.
  /// </summary>
  bool onTokenNotify(byte majorId, int minorId, object msg)
  {
    silverLabel.text = MoeOfLegends.Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SILVER_COIN].ToString();
    goldLabel.text = MoeOfLegends.Util.gameMan.tokens.values[(int)MOLTokens.TokenType.GOLD_COIN].ToString();

    return true;
  }


  private AlchemyPanelSubPanel leftAlchemyPanel()
  {
    return leftSubPanel;
  }

  private AlchemyPanelSubPanel rightAlchemyPanel()
  {
    return rightSubPanel;
  }

  /// <summary>
  /// Because a sub-panel at its daily limit has its default line replaced, the loop shows the
  /// empty-magic line for that side afterwards.
  /// </summary>
  void onUIBubbleLoaded(UISprite spr, UILabel lab)
  {
    lab.text = currSayRoleToggle.call(true).guideDefaultDialogueStr;
  }

  /// <summary>
  /// Runs when the event bubble hides, restarting the loop bubble from a fresh state.
  /// </summary>
  void onUIBubbleAlchemyLoaded(UISprite spr, UILabel lab)
  {
    //引导动画
    loopBubbleEffect.reset();
    loopBubbleEffect.start();
  }
}
