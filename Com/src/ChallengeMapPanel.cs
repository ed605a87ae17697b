/*
 * Shows the challenge chapter map. initialize splits chapter config into normal and boss lists,
 * and starting fills the chapter buttons from them, greys out locked ones and marks the newest
 * unlocked chapter. A click on a chapter or the boss button records the choice in chapterId and
 * isBoss and flies the airship tween toward that button's moveTarget entry. onAirShipMoveFinished
 * then opens the normal map panel or the boss panel for the recorded chapter, passes on
 * mobPartyId, and destroys this panel. A challenge team response with an OK code hides the panel;
 * its callback is registered at initialize.
 */
using System.Collections.Generic;
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using UnityEngine;

public sealed class ChallengeMapPanel : NGUIExtraWidget {
    public NGUIExtraButton closeBtn;
    public NGUIExtraComponent mainCityCmp;
	
	public NGUIExtraIconButton[] chapterBtns;
	public UISprite[] flagNewSpr;
	public UISprite flagNewSprBoss;
	public NGUIExtraIconButton bossBtn;
	public NGUIExtraButton homeBtn;
	
    public TweenPosition airShipMove;
    public TweenPosition airShipUpDown;
    public AudioClip airshipAudio;

    /// <summary>
    /// Party id from setup; nothing here reads it except to pass it to whichever panel
    /// onAirShipMoveFinished opens.
    /// </summary>
    int mobPartyId = 0;
    /// <summary>
    /// Set by the two click handlers; decides whether onAirShipMoveFinished opens the boss panel or
    /// the normal map panel.
    /// </summary>
    bool isBoss;
    /// <summary>
    /// Airship destinations: a normal chapter uses the entry at its derived index and the boss
    /// button uses index 7, so this needs at least eight entries.
    /// </summary>
    public Vector3[] moveTarget;
    /// <summary>
    /// Filled once in initialize; entry i drives chapterBtns[i], so the order is whatever the
    /// config map yields.
    /// </summary>
    readonly List<ChallengeChapterConf.Info> normalChallengeChapterInfoList = new List<ChallengeChapterConf.Info>();
    readonly List<ChallengeChapterConf.Info> bossChallengeChapterInfoList = new List<ChallengeChapterConf.Info>();
	
	/// <summary>
	/// Selected chapter id, -1 meaning none; both click handlers ignore a click on the chapter
	/// already stored here.
	/// </summary>
	int chapterId = -1;
	
	/// <summary>
	/// Stores a chapter to auto-select; it only takes effect if called before starting, which reads
	/// chapterId and resets it.
	/// </summary>
	public void setup(int chapterId, int mobPartyId) {
		this.chapterId = chapterId;
		
        this.mobPartyId = mobPartyId;
    }

    protected override void starting() {
        base.starting();

        for(int i = 0; i < normalChallengeChapterInfoList.Count; ++i) {
            ChallengeChapterConf.Info info = normalChallengeChapterInfoList[i];

            // chapterBtns needs at least as many entries as there are normal chapters.
            // onBtnChapterClicked reads UserData back.
            chapterBtns[i].setText(info.chapter);
            chapterBtns[i].UserData = info;
			
            if(Util.gameMan.hero.level < info.beginLevel) {
				chapterBtns[i].uiButton.isEnabled = false;
            }
        }
		
		// Buttons past the last chapter are blanked and disabled.
		for(int i = normalChallengeChapterInfoList.Count; i < chapterBtns.Length; ++i) {
			chapterBtns[i].setText(string.Empty);
			chapterBtns[i].txtLayers[0].text = string.Empty;
			chapterBtns[i].uiButton.isEnabled = false;
		}

        // Only the first boss chapter is shown; any further boss entries are ignored.
        if(bossChallengeChapterInfoList.Count > 0) {
            ChallengeChapterConf.Info info = bossChallengeChapterInfoList[0];
            bossBtn.setText(info.chapter);
            bossBtn.UserData = info;
        }
		
		// count is the number of chapters unlocked past the first, capped at 6. A chapter adds one
		// when its last team's party has an exploit with at least one star, another chapter
		// follows it, and the hero meets that next chapter's beginLevel. Teams whose
		// requirePartyId equals their own partyId are skipped. getInfoByChapterId must return a
		// non-empty list, since its last element is read.
		int count = 0;
		for(int i = 0; i < normalChallengeChapterInfoList.Count; i++) {
			ChallengeChapterConf.Info info = normalChallengeChapterInfoList[i];
			List<ChallengeTeamConf.Info> teamInfos = Util.confMan.challengeTeamConf.getInfoByChapterId(info.id);
			
            ChallengeTeamConf.Info ChallengeTeamInfo = teamInfos[teamInfos.Count - 1];
			if(ChallengeTeamInfo.requirePartyId != ChallengeTeamInfo.partyId) {
				if (Util.gameMan.player.challengeExploits.ContainsKey(ChallengeTeamInfo.partyId)) {
					var ei = Util.gameMan.player.challengeExploits[ChallengeTeamInfo.partyId];
					if (ei.Star >= 1 && count < 6 && i + 1 < normalChallengeChapterInfoList.Count && normalChallengeChapterInfoList[i + 1].beginLevel <= Util.gameMan.hero.level) {
						count++;
					}
				}
			}
		}

        // All six new-flags start hidden; the next loop shows at most the one at count - 1.
        for (int i = 0; i < 6; i++)
        {
            flagNewSpr[i].gameObject.SetActive(false);
        }

		// Styles buttons 1 to 6 from count; button 0 keeps its state from the first loop, so
		// chapterBtns needs at least seven entries. Buttons at or below count are bright and
		// clickable, and the one equal to count shows flagNewSpr[count - 1]. The rest are greyed
		// and their colliders turned off. Example: count 2 enables buttons 1 and 2, shows
		// flagNewSpr[1] and greys buttons 3 to 6.
		for(int i = 1; i <= 6; i++)
		{
			if(i < count)
			{
				chapterBtns[i].textLab.color = new Color32(255,255,255,255);
				chapterBtns[i].contentSpr.color = new Color32(255,255,255,255);
				chapterBtns[i].txtLayers[0].color = new Color32(255,255,0,255);
				flagNewSpr[i-1].gameObject.SetActive(false);
			}
            if (count > 0)
            {
                chapterBtns[count].textLab.color = new Color32(255, 255, 255, 255);
            }
            chapterBtns[count].contentSpr.color = new Color32(255, 255, 255, 255);
            chapterBtns[i].txtLayers[0].color = new Color32(255, 255, 0, 255);
			if(i <= count)
			{
				chapterBtns[i].textLab.color = new Color32(255,255,255,255);
				chapterBtns[i].contentSpr.color = new Color32(255,255,255,255);
				chapterBtns[i].txtLayers[0].color = new Color32(255,255,0,255);
				chapterBtns[i].GetComponent<BoxCollider>().enabled = true;
				if(i == count)
				{
					flagNewSpr[i-1].gameObject.SetActive(true);
				}
			}
			else 
			{
				chapterBtns[i].textLab.color = new Color32(128,128,128,255);
				chapterBtns[i].contentSpr.color = new Color32(128,128,128,255);
				chapterBtns[i].txtLayers[0].color = new Color32(128,128,128,255);
				chapterBtns[i].GetComponent<BoxCollider>().enabled = false;
			}
		}
		
		// The boss button unlocks at hero level 5, whatever the chapter progress.
		if(Util.gameMan.hero.level >= 5)
		{
			bossBtn.GetComponent<BoxCollider>().enabled = true;
			flagNewSprBoss.gameObject.SetActive(true);
			bossBtn.textLab.color = new Color32(255,255,255,255);
			bossBtn.contentSpr.color = new Color32(255,255,255,255);
		}
		else
		{
			bossBtn.textLab.color = new Color32(128,128,128,255);
			bossBtn.contentSpr.color = new Color32(128,128,128,255);
			bossBtn.GetComponent<BoxCollider>().enabled = false;
            flagNewSprBoss.gameObject.SetActive(false);
		}
		
		// Auto-selection runs last, after the buttons have their UserData. chapterId is reset to
		// -1 first so the handler's same-chapter check lets the click through.
		if(this.chapterId != -1)
		{
			if(this.chapterId == 10000100)
			{
				this.chapterId = -1;
				this.onBtnBossClicked(this.bossBtn);
			}
			else
			{
				// The button index comes from the hundreds digit: for id 20000300, 300 / 100 - 1
				// gives 2.
				int index = this.chapterId % 1000 / 100 - 1;
				this.chapterId = -1;
				this.onBtnChapterClicked(this.chapterBtns[index]);
			}
		}
    }


    internal override void closing() {
        base.closing();
    }

    internal override void pushing(bool isIn, float delay) {
        base.pushing(isIn, delay);
    }

    internal override void popping(bool isIn, float delay) {
        base.popping(isIn, delay);
    }
    private void onBtnCloseClicked(NGUIExtraControl sender) {
        Util.nguiExtraMan.destroyWidget(this);
    }

	//select child item
	private void onBtnChapterClicked(NGUIExtraControl sender)
	{
		ChallengeChapterConf.Info info = sender.UserData as ChallengeChapterConf.Info;
		if(info != null && this.chapterId != info.id)
        {
            // Uses the same index rule as starting, here to pick the airship destination.
            int index = info.id % 1000 / 100 - 1;

            this.airShipMove.ResetToBeginning();
            this.airShipMove.to = this.moveTarget[index];
			this.airShipMove.PlayForward();
            // During the flight the bob tween rises to height 14 with duration 1;
            // onAirShipMoveFinished sets them back to 4 and 3.
            this.airShipUpDown.to.y = 14f;
            this.airShipUpDown.duration = 1f;
            // onAirShipMoveFinished later acts on the chapter recorded here.
            this.chapterId = info.id;
			this.isBoss = false;
            if(airshipAudio != null)
            {
                NGUITools.PlaySound(this.airshipAudio);
            }
		}
	}
	
	private void onBtnBossClicked(NGUIExtraControl sender)
	{
		ChallengeChapterConf.Info info = sender.UserData as ChallengeChapterConf.Info;
		if(info != null && this.chapterId != info.id)
        {
			this.airShipMove.ResetToBeginning();
			this.airShipMove.to = this.moveTarget[7];
            this.airShipMove.PlayForward();
            this.airShipUpDown.to.y = 14f;
            this.airShipUpDown.duration = 1f;
            this.chapterId = info.id;
			this.isBoss = true;
            if (airshipAudio != null)
            {
                NGUITools.PlaySound(this.airshipAudio);
            }
		}
	}

    /// <summary>
    /// Reads the chapterId and isBoss left by the click handlers; with no chapter selected it only
    /// resets the bob tween.
    /// </summary>
    private void onAirShipMoveFinished()
	{
		this.airShipUpDown.to.y = 4f;
        this.airShipUpDown.duration = 3f;
		if(this.chapterId > 0 && this.isBoss == false)
		{
			// The normal map loads asynchronously, so this panel is destroyed only in the loaded
			// callback, after the new panel has been set up. The widget name embeds chapterId,
			// giving each chapter its own instance name.
			Util.nguiExtraMan.showWidgetWithLoading(
				"UI/panel_challenge_normal_map", 
				string.Format("panel_challenge_normal_map_{0}", this.chapterId),
				delegate(NGUIExtraWidget w) {
					(w as ChallengeNormalMapPanel).setup(this.chapterId, this.mobPartyId);
                    this.airShipMove.ResetToBeginning();
					Util.nguiExtraMan.destroyWidget(this);
				});
		}
		else if(this.chapterId > 0 && this.isBoss == true)
		{
			// The boss panel is shown synchronously, so it is set up and this panel destroyed
			// right away.
			ChallengeBossPanel panel = Util.nguiExtraMan.showWidget(
				"UI/panel_challenge_boss", 
				"panel_challenge_boss") as ChallengeBossPanel;
			panel.setup(this.chapterId, this.mobPartyId);
			
            this.airShipMove.ResetToBeginning();
			Util.nguiExtraMan.destroyWidget(this);
		}
	}

    protected override void initialize() {
        base.initialize();
        // Boss chapters have isBosses equal to 1; normal ones need an id from 20000000 to
        // 29999999, so that id / 10000000 is 2; all others are dropped.
        foreach (ChallengeChapterConf.Info info in Util.confMan.challengeChapterConf.getUniqueIdMap().Values) {
            if (info.isBosses == 1) bossChallengeChapterInfoList.Add(info);
            else if (info.id / 10000000 == 2) normalChallengeChapterInfoList.Add(info);
        }
        // Paired with unregisterNetworkMessage in terminate.
        registerNetworkMessage();
    }

    protected override void terminate() {
        unregisterNetworkMessage();
        base.terminate();
    }

    private void registerNetworkMessage() {
        Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_TEAM_RES, this.onChallengeTeamResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamResponse>().deserialize);
    }

    private void unregisterNetworkMessage() {
        // Skips removal if the game manager or its message manager is already gone.
        if (Util.gameMan == null || Util.gameMan.msgMan == null) {
            return;
        }
        Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_TEAM_RES, this.onChallengeTeamResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamResponse>().deserialize, true);
    }

    /// <summary>
    /// Hides this panel only on an OK error code and logs a message of any other type; it returns
    /// true in every case.
    /// </summary>
    internal bool onChallengeTeamResponse(byte majorId, int minorId, object msg) {
        ChallengeTeamResponse response = msg as ChallengeTeamResponse;
        if(response != null) {
            if(response.ErrorCode == ChallengeTeamErrorCode.OK) {
                Util.nguiExtraMan.hideWidget(this);
            }
        }
        else {
            UnityEngine.Debug.LogError("Receive an interrupted ChallengeTeamResponse message.");
        }

        return true;
    }
}
