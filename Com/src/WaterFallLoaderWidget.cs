/*
 * Fills a scroll list in groups by stepping the enumerator from the IWaterFallCreater given to
 * setup, one MoveNext per item, up to maximum in total. setup must run before start. The first
 * group loads in start. More groups load when the loading-more button is clicked, or when the
 * scroll view stops with the button inside the creator's detection rect.
 */
using System.Collections;
using UnityEngine;

public class WaterFallLoaderWidget : NGUIExtraWidget
{
    // 可设置变量
    public int perGroupCreaterCount;

    // 外部引用
    public int maximum;

    public NGUIExtraButton loadingMoreBtn;

    // 内部回调
    public System.Action onFirstloadGroupFinish;
    public System.Action onRefreshOver;

    IEnumerator enumerator;
    IWaterFallCreater waterFallCreater;

    int totalCreateCount;

    #region public methods

    public void setup(IWaterFallCreater waterFallCreater)
    {
        this.waterFallCreater = waterFallCreater;
    }

    public void start(int maximum)
    {
        StopAllCoroutines();

        totalCreateCount = 0;

        this.maximum = maximum;

        // A fresh enumerator on each start, matching the count reset to zero above.
        enumerator = waterFallCreater.getCreateEnumerator();

        waterFallCreater.bagScrollView.onStoppedMoving = onStoppedMovingCallbackFunc;

        // 第一组
        loadGroup();

        if (onFirstloadGroupFinish != null)
            onFirstloadGroupFinish();
    }

    public void refresh()
    {
        enumerator = waterFallCreater.getCreateEnumerator();

        // Replays the same number of steps on a fresh enumerator; totalCreateCount and the button
        // are left unchanged.
        for (int i = 0; i < totalCreateCount; i++)
        {
            if (enumerator.MoveNext() == false)
                break;
        }

        if (onRefreshOver != null)
            onRefreshOver();
    }

    private void loadGroup()
    {
        for (int i = 0; i < perGroupCreaterCount; i++)
        {
            if (totalCreateCount >= maximum)
                break;

            if (enumerator.MoveNext() == false)
                break;

            totalCreateCount++;
        }

        // The button shows only while fewer than maximum items are loaded. With
        // perGroupCreaterCount 10 and maximum 25, groups of 10, 10 and 5 load, and the button
        // hides after the third.
        loadingMoreBtn.CachedGo.SetActive(totalCreateCount < maximum);
        loadingMoreBtn.transform.localPosition = waterFallCreater.loadingMoreBtnPosition;

        UISprite sprite = (loadingMoreBtn.uiButton.tweenTarget.GetComponent<UISprite>());
        sprite.width = (int)waterFallCreater.loadingMoreBtnWH.x;
        sprite.height = (int)waterFallCreater.loadingMoreBtnWH.y;
    }

    #region abstract methods

    protected override void initialize()
    {
        base.initialize();

        // Searches the whole subtree for the button by name.
        loadingMoreBtn = transform.FindAllChild<NGUIExtraButton>("btn_loading_more");
        loadingMoreBtn.clickCallbacks.Add(onBtnLoadingMoreBtnClicked);
    }

    #endregion

    public void onStoppedMovingCallbackFunc()
    {
        var _tmpParent = loadingMoreBtn.transform.parent;
        // Reparented only for the check, so localPosition is measured in the scroll view parent's
        // space; the old parent is restored afterwards.
        loadingMoreBtn.transform.parent = waterFallCreater.bagScrollView.transform.parent;

        if (waterFallCreater.loadingMoreBtnDetectionRect.Contains(loadingMoreBtn.transform.localPosition))
        {
            this.DelayInvoke(() => { onBtnLoadingMoreBtnClicked(null); });
        }

        loadingMoreBtn.transform.parent = _tmpParent;
    }

    public void onBtnLoadingMoreBtnClicked(NGUIExtraControl sender)
    {
        loadGroup();
    }

    #endregion
}
