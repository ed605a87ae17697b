/*
 * Shows one challenge team as a list row. setup looks up the team's mob party, sums the combat
 * score of its wave-one heroes, fills the labels, loads the party icon, and enables mop-up only if
 * the player already has an exploit for that party. initialize binds each control not assigned in
 * the inspector by its child name and hooks up the two buttons. Both buttons check token slot 3
 * against the team's price and check a shared busy flag before sending a challenge or mop-up
 * request for the stored chapter and party.
 */
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using UnityEngine;

public sealed class ChallengeNormalItem : NGUIExtraSubWidget {
    public NGUIExtraButton challengeBtn;
    public NGUIExtraButton mopUpBtn;
    public NGUIExtraIconButton headBtn;
    public UILabel csLab;
    public UISprite bossFlagSpr;
    public UILabel expLab;
    public UILabel descLab;
    public UILabel nameLab;
    public TweenPosition itemTween;
    public UISprite currentTaskSpr;

    ChallengeTeamConf.Info challengeTeamInfo;
    /// <summary>
    /// setup sets both fields and the click handlers read them, so setup must run before either
    /// button is clicked.
    /// </summary>
    MobPartyConf.Info mobPartyInfo;

    /// <summary>
    /// Resetting before setting duration, from and to restarts the tween from its beginning on each
    /// call; false only disables it, leaving the item where it is.
    /// </summary>
    public void playAnimation(bool isPlay, float duration, Vector3 from, Vector3 to) {
        if(isPlay) {
            itemTween.ResetToBeginning();
            this.itemTween.enabled = true;
            itemTween.duration = duration;
            itemTween.from = from;
            itemTween.to = to;
            itemTween.PlayForward();
        }
        else {
            itemTween.enabled = false;
        }
    }

    public void hideBossFlag() {
        bossFlagSpr.gameObject.SetActive(false);
    }

    public void showBossFlag() {
        bossFlagSpr.gameObject.SetActive(true);
    }

    public void showCurrentTaskFlag() {
        currentTaskSpr.gameObject.SetActive(true);
    }

    public void hideCurrentTaskFlag() {
        currentTaskSpr.gameObject.SetActive(false);
    }
	
	public void setup(ChallengeTeamConf.Info challengeTeamInfo)
	{
		this.challengeTeamInfo = challengeTeamInfo;
		this.mobPartyInfo = Util.confMan.mobPartyConf.getInfoById(challengeTeamInfo.partyId);

        // Nine wave-one slots; an id of 0 or less is an empty slot and adds nothing. Example: with
        // slots 101 and 205 filled and the rest 0, the score is the sum of those two heroes'
        // scores.
        int[] heroIDs = new int[]{
            this.mobPartyInfo.wave1Slot0HeroId, this.mobPartyInfo.wave1Slot1HeroId, this.mobPartyInfo.wave1Slot2HeroId, 
            this.mobPartyInfo.wave1Slot3HeroId, this.mobPartyInfo.wave1Slot4HeroId, this.mobPartyInfo.wave1Slot5HeroId,
            this.mobPartyInfo.wave1Slot6HeroId, this.mobPartyInfo.wave1Slot7HeroId, this.mobPartyInfo.wave1Slot8HeroId
        };
        int cs = 0;
        for(int i = 0; i < heroIDs.Length; ++i) {
            if(heroIDs[i] > 0) {
                cs += MOLStorage.calcMobHeroCombatScore(heroIDs[i]);
            }
        }

        this.csLab.text = cs.ToString();
        this.expLab.text = this.mobPartyInfo.gainEXP.ToString();
        this.descLab.text = this.mobPartyInfo.desc;
        this.nameLab.text = this.mobPartyInfo.name;
        // The asset name is the file name without .unity3d, so icon.unity3d becomes icon; the
        // loaded atlas sprite is applied to headBtn.contentSpr.
        Util.resMan.loadResource(
            "prefabs/icons/" + this.mobPartyInfo.iconFilename,
            this.mobPartyInfo.iconFilename.Replace(".unity3d", string.Empty),
            typeof(UIAtlas), 0,
            new ResourceMan.LoadingCallback(Util.onUISpriteLoaded),
            new Util.UISpriteLoadedUserData(this.headBtn.contentSpr, this.mobPartyInfo.iconSpriteName),
            "Icon", false, false);
        // Mop-up is enabled only when the player has an exploit entry for this party.
        if(Util.gameMan.player.challengeExploits.ContainsKey(challengeTeamInfo.partyId)) {
            headBtn.showOverlayer(0, true);
            mopUpBtn.uiButton.isEnabled = true;
        }
        else {
            headBtn.showOverlayer(1, false);
            mopUpBtn.uiButton.isEnabled = false;
        }
	}

    protected override void initialize() {
        base.initialize();

        if(null == this.challengeBtn) {
            this.challengeBtn = this.getChildControl<NGUIExtraButton>("btn_challenge");
        }
		challengeBtn.clickCallbacks.Add(onBtnChallengeClicked);

        if(null == this.mopUpBtn) {
            this.mopUpBtn = this.getChildControl<NGUIExtraButton>("btn_mop_up");
        }

		mopUpBtn.clickCallbacks.Add(onBtnMopUpClicked);

        if(null == this.headBtn) {
            this.headBtn = this.getChildControl<NGUIExtraIconButton>("btn_head");
        }

        if(null == this.csLab) {
            this.csLab = this.getChildControl<UILabel>("lab_cs");
        }

        if(null == this.bossFlagSpr) {
            this.bossFlagSpr = this.getChildControl<UISprite>("spr_flag");
        }

        if(null == this.expLab) {
            this.expLab = this.getChildControl<UILabel>("lab_exp");
        }

        if(null == this.descLab) {
            this.descLab = this.getChildControl<UILabel>("lab_desc");
        }

        if(null == this.nameLab) {
            this.nameLab = this.getChildControl<UILabel>("lab_name");
        }

        // Unlike the other fields, itemTween is always taken from this object and replaces any
        // inspector value.
        this.itemTween = GetComponent<TweenPosition>();

        if(null == this.currentTaskSpr) {
            this.currentTaskSpr = this.getChildControl<UISprite>("spr_current_task");
        }
    }

    protected override void starting() {
        base.starting();
    }

    protected override void terminate() {
        base.terminate();
    }

	private void onBtnChallengeClicked(NGUIExtraControl sender)
	{
        // If token slot 3 holds less than the price, it calls the token manager's handler and
        // sends nothing.
        if(Util.gameMan.tokens.values[3] < this.challengeTeamInfo.price) {
            Util.gameMan.tokens.onNoMorePhysicalPower();
            return;
        }

        // Ignores the click while a CHALLENGE_TEAM action is pending, so repeated clicks send only
        // one request.
        if(Util.gameMan.isDoing(GameMan.DoingThing.CHALLENGE_TEAM)) {
            return;
        }

        ChallengeTeamRequest request = new ChallengeTeamRequest();
        request.Chapter = challengeTeamInfo.chapterId;
        request.MobPartyCode = mobPartyInfo.id;

        Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamRequest>());
        // Marks the action as pending with 5f, then covers the screen with the fight mask.
        Util.gameMan.setDoing(GameMan.DoingThing.CHALLENGE_TEAM, 5f);
        Util.gameMan.maskPanel.showFightMask();
	}
	
	private void onBtnMopUpClicked(NGUIExtraControl sender)
	{
        if(Util.gameMan.tokens.values[3] < this.challengeTeamInfo.price) {
            Util.gameMan.tokens.onNoMorePhysicalPower();
            return;
        }

        // Mop-up shares the CHALLENGE_TEAM busy flag, so a pending challenge blocks it and the
        // other way round.
        if(Util.gameMan.isDoing(GameMan.DoingThing.CHALLENGE_TEAM)) {
            return;
        }

        ChallengeMopUpRequest request = new ChallengeMopUpRequest();
        request.Chapter = challengeTeamInfo.chapterId;
        request.MobPartyCode = mobPartyInfo.id;

        // Unlike a challenge, a mop-up shows no fight mask.
        Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<ChallengeMopUpRequest>());
        Util.gameMan.setDoing(GameMan.DoingThing.CHALLENGE_TEAM, 5f);
	}
}
