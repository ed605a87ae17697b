/*
 * A reward icon that flies to a target position. setEffectIcon tints the frame by quality, loads
 * the sprite and stores the item info. setEffectPosition restarts the tween toward the target,
 * with its duration scaled from durationTime. When the tween finishes, onFinishedMove resets it,
 * hides its GameObject and invokes the callback stored by setOnFinished with that info, so the
 * callback must be set before the move ends.
 */
using UnityEngine;
using MoeOfLegends;

/// <summary>
/// Receives the item info of the icon whose move has finished.
/// </summary>
public delegate void onMoveEffectFinish(InvBaseConf.Info invInfo);
public sealed class LotteryHeroEffectIcon : NGUIExtraSubWidget
{
    // 每个子图标
    public UISprite heroIconSpr;

    // 赏金猎人图标边框
    public UISprite heroQualitySpr;

    // 动画特效图标
    public TweenPosition effectIconTween;

    // 移动动画完成回调
    private onMoveEffectFinish moveIconFinished;

    // 设置动画移动所用的时间
    public float durationTime = 0.5f;

    // 道具数据存储
    private InvBaseConf.Info invInfoData;

    // ----------------------------------------------------------------------------
    // 设置动效图片
    public void setEffectIcon(InvBaseConf.Info invInfo)
    {
        heroQualitySpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invInfo.quality);
        Util.resMan.loadResource("prefabs/icons/" + invInfo.iconFileName, invInfo.iconFileName.Replace(
                                             ".unity3d", string.Empty),
                                                 typeof(UIAtlas), 0, Util.onUISpriteLoaded,
                                                 new Util.UISpriteLoadedUserData(heroIconSpr, invInfo.iconSpriteName), "Icon");
        invInfoData = invInfo;
    }

    // 设置移动位置
    public void setEffectPosition(Vector3 toPos,float fScaleTime)
    {
        // 移动动效
        effectIconTween.ResetToBeginning();
        effectIconTween.to = toPos;
        // With the default 0.5 and a scale of 2, the move lasts 1 second.
        effectIconTween.duration = durationTime * fScaleTime;
        effectIconTween.Play(true);
        effectIconTween.SetOnFinished(onFinishedMove);
    }

    // 移动动画播放完成回调
    public void setOnFinished(onMoveEffectFinish onFinished)
    {
        this.moveIconFinished = onFinished;
    }

    // ----------------------------------------------------------------------------

    // 生命开始处理的事件方法
    protected override void initialize()
    {
        base.initialize();
    }

    // 生命开始处理的事件方法
    protected override void starting()
    {
        base.starting();
    }

    // 生命结束处理的事件方法
    protected override void terminate()
    {
        base.terminate();
    }
    // ----------------------------------------------------------------------------
    // 动画播放完成回调方法
    void onFinishedMove()
    {
        // Rewinds the tween so the next setEffectPosition starts from its beginning.
        effectIconTween.ResetToBeginning();
        effectIconTween.gameObject.SetActive(false);
        // Invoked directly, so a callback must have been stored.
        moveIconFinished(invInfoData);
    }
}
