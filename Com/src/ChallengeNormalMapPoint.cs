/*
 * Holds one point on the challenge map: its index, lock flag, team and party config, plus the
 * callback set by setPointData. A click on its button sends all four values to that callback. The
 * rest of the class toggles its flags, star sprites and enabled look; initialize resolves any
 * unassigned sprite or button by child name before wiring the click.
 */
using UnityEngine;

using MoeOfLegends;

public sealed class ChallengeNormalMapPoint : NGUIExtraSubWidget
{
    /// <summary>
    /// Invoked by onBtnPointClicked with this point's stored values, so setPointData must run
    /// before any click.
    /// </summary>
    private onPointClickedCallback pointCallback;

    private int pointIndex;

    private ChallengeTeamConf.Info challengeTeamInfo;

    private MobPartyConf.Info mobPartyInfo;

    private bool isLock;

    public UISprite completeFlag;

    public UISprite mainFlag;

    public UISprite rewardFlag;
    
    public NGUIExtraButton pointBtn;

    public UISprite star1Spr;

    public UISprite star1BackgroundSpr;

    public UISprite star2Spr;

    public UISprite star2BackgroundSpr;

    public UISprite star3Spr;

    public UISprite star3BackgroundSpr;

    public UISprite allStarsBackgroundSpr;

    /// <summary>
    /// Stores everything the click callback later reports; the method draws nothing itself.
    /// </summary>
    public void setPointData(int nIndex, bool lockState, ChallengeTeamConf.Info teamInfo, MobPartyConf.Info mobInfo, onPointClickedCallback callbackPoint)
    {
        pointIndex = nIndex;
        isLock = lockState;
        challengeTeamInfo = teamInfo;
        mobPartyInfo = mobInfo;
        pointCallback = callbackPoint;
    }

    public ChallengeTeamConf.Info getTeamInfo()
    {
        return challengeTeamInfo;
    }

    public MobPartyConf.Info getMobInfo()
    {
        return mobPartyInfo;
    }

    public bool getLockState()
    {
        return isLock;
    }

    /// <summary>
    /// Changes only the stored flag; the button's enabled state and look are set separately by
    /// enablePoint and disablePoint.
    /// </summary>
    public void setLockState(bool state)
    {
        isLock = state;
    }

    public void showMainFlag() 
    {
        mainFlag.spriteName = "ui_spr_zhuxianbiao";
        mainFlag.gameObject.SetActive(true);
        mainFlag.GetComponentInChildren<UILabel>().text = Util._("Main Flag");
    }

    /// <summary>
    /// With a required level, the main flag is reused with a different sprite and the formatted
    /// level text; otherwise it is hidden.
    /// </summary>
    public void hideMainFlag(bool isShowRequireLevel, int nRequireLevel) 
    {
        if (isShowRequireLevel)
        {
            mainFlag.spriteName = "ui_spr_xuanshangbiao1";
            mainFlag.gameObject.SetActive(true);
            mainFlag.GetComponentInChildren<UILabel>().text = string.Format(Util._("Require{0}level unlock"), nRequireLevel.ToString());
        }
        else 
        {
            mainFlag.gameObject.SetActive(false);
        }
    }

    public void showRewardFlag() 
    {
        rewardFlag.gameObject.SetActive(true);
    }

    public void hideRewardFlag() 
    {
        rewardFlag.gameObject.SetActive(false);
    }

    public void showCompleteFlag() 
    {
        completeFlag.gameObject.SetActive(true);
    }

    public void hideCompleteFlag()
    {
        completeFlag.gameObject.SetActive(false);
    }

    /// <summary>
    /// Besides enabling the button, restores full white on every child sprite named "spr_number";
    /// disablePoint tints the same sprites grey (128).
    /// </summary>
    public void enablePoint() 
    {
        pointBtn.Enable = true;

        UISprite[] uiSprs = pointBtn.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < uiSprs.Length; ++i ) 
        {
            if (uiSprs[i].name == "spr_number") 
            {
                uiSprs[i].color = new Color32(255, 255, 255, 255);
            }
        }
    }

    public void disablePoint() 
    {
        pointBtn.Enable = false;

        UISprite[] uiSprs = pointBtn.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < uiSprs.Length; ++i)
        {
            if (uiSprs[i].name == "spr_number")
            {
                uiSprs[i].color = new Color32(128, 128, 128, 255);
            }
        }
    }

    /// <summary>
    /// Counts 1 to 3 show every background and that many filled stars; 0 hides all filled stars and
    /// shows backgrounds only when zeroIsShowBackground is true. Any other count leaves the sprites
    /// unchanged.
    /// </summary>
    public void showStar(int starCount, bool zeroIsShowBackground)
    {
        switch (starCount)
        {
            case 0:
                if (zeroIsShowBackground)
                {
                    allStarsBackgroundSpr.gameObject.SetActive(true);
                    star1BackgroundSpr.gameObject.SetActive(true);
                    star2BackgroundSpr.gameObject.SetActive(true);
                    star3BackgroundSpr.gameObject.SetActive(true);
                }
                else 
                {
                    allStarsBackgroundSpr.gameObject.SetActive(false);
                    star1BackgroundSpr.gameObject.SetActive(false);
                    star2BackgroundSpr.gameObject.SetActive(false);
                    star3BackgroundSpr.gameObject.SetActive(false);
                }
                
                star1Spr.gameObject.SetActive(false);
                star2Spr.gameObject.SetActive(false);
                star3Spr.gameObject.SetActive(false);
                
                break;

            case 1:
                allStarsBackgroundSpr.gameObject.SetActive(true);
                star1BackgroundSpr.gameObject.SetActive(true);
                star2BackgroundSpr.gameObject.SetActive(true);
                star3BackgroundSpr.gameObject.SetActive(true);
                
                star1Spr.gameObject.SetActive(true);
                star2Spr.gameObject.SetActive(false);
                star3Spr.gameObject.SetActive(false);
                
                break;

            case 2:
                allStarsBackgroundSpr.gameObject.SetActive(true);
                star1BackgroundSpr.gameObject.SetActive(true);
                star2BackgroundSpr.gameObject.SetActive(true);
                star3BackgroundSpr.gameObject.SetActive(true);
                
                star1Spr.gameObject.SetActive(true);
                star2Spr.gameObject.SetActive(true);
                star3Spr.gameObject.SetActive(false);
                
                break;

            case 3:
                allStarsBackgroundSpr.gameObject.SetActive(true);
                star1BackgroundSpr.gameObject.SetActive(true);
                star2BackgroundSpr.gameObject.SetActive(true);
                star3BackgroundSpr.gameObject.SetActive(true);
                
                star1Spr.gameObject.SetActive(true);
                star2Spr.gameObject.SetActive(true);
                star3Spr.gameObject.SetActive(true);
                
                break;
        }
    }

    /// <summary>
    /// Inspector assignments win; each null field is looked up by its fixed child name. The click
    /// handler is then added on each run of initialize.
    /// </summary>
    protected override void initialize()
    {
        base.initialize();

        if (completeFlag == null)
        {
            completeFlag = this.getChildControl<UISprite>("spr_complete");
        }

        if (mainFlag == null)
        {
            mainFlag = this.getChildControl<UISprite>("spr_main_flag");
        }

        if (rewardFlag == null)
        {
            rewardFlag = this.getChildControl<UISprite>("spr_reward_flag");
        }

        if (star1Spr == null)
        {
            star1Spr = this.getChildControl<UISprite>("spr_star1");
        }

        if (star1BackgroundSpr == null)
        {
            star1BackgroundSpr = this.getChildControl<UISprite>("spr_star1_background");
        }

        if (star2Spr == null)
        {
            star2Spr = this.getChildControl<UISprite>("spr_star2");
        }

        if (star2BackgroundSpr == null)
        {
            star2BackgroundSpr = this.getChildControl<UISprite>("spr_star2_background");
        }

        if (star3Spr == null)
        {
            star3Spr = this.getChildControl<UISprite>("spr_star3");
        }

        if (star3BackgroundSpr == null)
        {
            star3BackgroundSpr = this.getChildControl<UISprite>("spr_star3_background");
        }

        if (allStarsBackgroundSpr == null)
        {
            allStarsBackgroundSpr = this.getChildControl<UISprite>("spr_lab_background");
        }

        if (pointBtn == null)
        {
            pointBtn = this.getChildControl<NGUIExtraButton>("btn_point");
        }

        pointBtn.clickCallbacks.Add(onBtnPointClicked);
    }

    protected override void starting()
    {
        base.starting();
    }

    protected override void terminate()
    {
        base.terminate();
    }

    /// <summary>
    /// Reports the data captured by setPointData, not anything read from the sprites.
    /// </summary>
    private void onBtnPointClicked(NGUIExtraControl sender)
    {
        pointCallback(pointIndex, isLock, challengeTeamInfo, mobPartyInfo);
    }

    private void onBtnFooClicked(NGUIExtraControl sender)
    {
    }
}
