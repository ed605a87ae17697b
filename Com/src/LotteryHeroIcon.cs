/*
 * A result-grid slot that shows a drawn item and lets it shrink away. setupIcon shows the sprites
 * and loads the icon. flashIcons then plays a combined move to (110, -438) and scale-to-zero, at
 * most once per setup, guarded by isRecover. When the tweens finish, the scale handler restores
 * full size, and the move handler hides the sprites, re-centers the button and clears isRecover.
 * Clicking shows the inventory tooltip for the stored item unless it is already open.
 */
using UnityEngine;
using MoeOfLegends;

public sealed class LotteryHeroIcon : NGUIExtraSubWidget
{
    // 每个子图标
    public UISprite heroIconSpr;

    // 赏金猎人图标边框
    public UISprite heroQualitySpr;

    // 赏金猎人图标点击事件
    public NGUIExtraButton heroItemInfo;

    // 道具数据存储
    private InvBaseConf.Info invInfoData;

    // 是否回收标记
    private bool isRecover = false;

    // ----------------------------------------------------------------------------

    // 设置缩放动画播放完后图标自动恢复大小正常大小
    public void onFlashScaleIconFinished()
    {
        // Restores full size after the shrink, since the sprites are hidden by the move handler.
        heroItemInfo.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    // 设置移动动画播放完后图标自动隐藏
    public void onFlashMoveIconFinished()
    {
        // Acts only after a flash, when isRecover is true, so other tween completions leave the
        // icon alone.
        if (heroIconSpr.gameObject.activeSelf && isRecover == true)
        {
            heroIconSpr.gameObject.SetActive(false);
            heroQualitySpr.gameObject.SetActive(false);
            heroItemInfo.transform.localPosition = new Vector3(0f, 0f, 0f);
            isRecover = false;
        }

    }

    // 设置图标加载完后动画播放，自动消失
    public void flashIcons(bool isTenth, int Idx)
    {
        // Runs only for a visible icon that hasn't flashed yet.
        if (heroIconSpr.gameObject.activeSelf && isRecover == false)
        {
            heroItemInfo.GetComponent<TweenPosition>().from = new Vector3(0f,0f,0f);
            heroItemInfo.GetComponent<TweenPosition>().to = new Vector3(110f, -438f, 0f);
            heroItemInfo.GetComponent<TweenScale>().from = new Vector3(1f, 1f, 1f);
            heroItemInfo.GetComponent<TweenScale>().to = new Vector3(0f, 0f, 1f);
            if (isTenth)
            {
                // The tenth-item mode starts immediately.
                heroItemInfo.GetComponent<TweenPosition>().delay = 0f;
                heroItemInfo.GetComponent<TweenScale>().delay = 0f;
                heroItemInfo.GetComponent<TweenPosition>().duration = 0.5f;
                heroItemInfo.GetComponent<TweenScale>().duration = 0.5f;
            }
            else
            {
                // Idx/2 is integer division, so the delay rises every two slots. Idx 0 and 1 wait
                // 0.5 s, Idx 2 and 3 wait 0.6 s, and Idx 9 waits 0.9 s.
                heroItemInfo.GetComponent<TweenPosition>().delay = 0.5f + (int)Idx/2 * 0.1f;
                heroItemInfo.GetComponent<TweenScale>().delay = 0.5f + (int)Idx / 2 * 0.1f;
                heroItemInfo.GetComponent<TweenPosition>().duration = 0.5f;
                heroItemInfo.GetComponent<TweenScale>().duration = 0.5f;
            }
            // Both tweens are rewound before playing forward so repeated flashes start from full
            // size at the origin.
            heroItemInfo.GetComponent<TweenScale>().ResetToBeginning();
            heroItemInfo.GetComponent<TweenScale>().PlayForward();
            heroItemInfo.GetComponent<TweenPosition>().ResetToBeginning();
            heroItemInfo.GetComponent<TweenPosition>().PlayForward();
            isRecover = true;
                
        }
        
        
    }
    
    // 设置图标
    public void setupIcon(InvBaseConf.Info invInfo)
    {
        // Shows both sprites hidden by initialize or by a finished flash.
        heroIconSpr.gameObject.SetActive(true);
        heroQualitySpr.gameObject.SetActive(true);
        heroQualitySpr.color = MOLStorage.getQualityColor((MOLStorage.Quality)invInfo.quality);
        // Loads the atlas asynchronously; the sprite name is applied when it arrives.
        Util.resMan.loadResource("prefabs/icons/" + invInfo.iconFileName, invInfo.iconFileName.Replace(
                                             ".unity3d", string.Empty),
                                                 typeof(UIAtlas), 0, Util.onUISpriteLoaded,
                                                 new Util.UISpriteLoadedUserData(heroIconSpr, invInfo.iconSpriteName), "Icon");
        invInfoData = invInfo;
    }

    // ----------------------------------------------------------------------------

    // 生命开始处理的事件方法
    protected override void initialize()
    {
        // Fields not assigned in the inspector are looked up by child name.
        base.initialize();
        
        // 头像图
        if (heroIconSpr == null)
            heroIconSpr = this.getChildControl<UISprite>("spr_icon");

        // 赏金猎人头像边框图
        if (heroQualitySpr == null)
            heroQualitySpr = this.getChildControl<UISprite>("spr_frame");

        // 赏金猎人头像点击事件
        if (heroItemInfo == null)
            heroItemInfo = this.getChildControl<NGUIExtraButton>("btn_lottery_hero_Info");
        // Tween finish handlers and the click handler are attached once here, and both sprites
        // start hidden until setupIcon.
        heroItemInfo.clickCallbacks.Add(onHeroItemInfoClicked);

        // 设置动画播放完闭自动回调
        heroItemInfo.GetComponent<TweenPosition>().SetOnFinished(onFlashMoveIconFinished);
        heroItemInfo.GetComponent<TweenScale>().SetOnFinished(onFlashScaleIconFinished);
        heroIconSpr.gameObject.SetActive(false);
        heroQualitySpr.gameObject.SetActive(false);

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

    // 点击信息详情
    private void onHeroItemInfoClicked(NGUIExtraControl sender)
    {
        // Does nothing while the inventory tooltip is already visible.
        if (Util.nguiExtraMan.uiTooltip.tooltips[(int)NGUIExtraTooltip.Type.INVENTORY].CachedGo.activeSelf)
        {
            return;
        }

        InvBaseConf.Info invInfo = this.invInfoData as InvBaseConf.Info;
        // Leaves without a tooltip when no item has been set up.
        if (invInfo == null) return;

        // 设置提示窗并显示
        MOLStorage.setupInventoryTip((int)NGUIExtraTooltip.Type.INVENTORY, heroIconSpr.atlas, heroIconSpr.spriteName, invInfo);
        // The tooltip reuses the icon's current atlas and sprite name.
        Util.nguiExtraMan.uiTooltip.tooltips[(int)NGUIExtraTooltip.Type.INVENTORY].showWithMouse(Vector2.zero, Vector2.zero, false);
    }
}
