/*
 * A guide-step panel that offers leaving for the main city or starting a team challenge.
 * Initialization subscribes to the challenge-team response and to the guide trigger and completion
 * callbacks, and termination removes those subscriptions. Completing a guide acts like pressing
 * the right button: it sends one challenge request, and an OK response closes the panel.
 */
using UnityEngine;

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;

public sealed class DouB0Panel : NGUIExtraWidget
{
	public NGUIExtraButton leftBtn;
	public NGUIExtraButton rightBtn;

	/*********
	 *	interface method
	 ********/

	internal override void pushing (bool isIn, float delay)
	{
		base.pushing (isIn, delay);
	}

	internal override void popping (bool isIn, float delay)
	{
		base.popping (isIn, delay);
	}

	/*********
	 *	private method
	 ********/

	void onGuideTriggered (int guideId)
	{
		Debug.Log (string.Format ("{0} guide triggered: {1}", name, guideId));
	}

	void onGuideCompleted (int guideId)
	{
		Debug.Log (string.Format ("{0} guide completed: {1}", name, guideId));

		onBtnRightClicked (rightBtn);
	}

	// --

	void onBtnLeftClicked (NGUIExtraControl sender)
	{
		Util.nguiExtraMan.destroyWidget (this);
		Util.sceneMan.changeTo (SceneMan.SceneType.MainCity);
	}

	void onBtnRightClicked (NGUIExtraControl sender)
	{
		// Takes the first configured entry for the fixed chapter id. The lookup runs before the
		// busy check, so it happens on every press.
		var challengeTeamInfo						= Util.confMan.challengeTeamConf.getInfoByChapterId (80000001) [0];
		if (Util.gameMan.isDoing (GameMan.DoingThing.CHALLENGE_TEAM))
			return;

		// The request carries that entry's chapter and party code and is serialized with the
		// pooled Thrift serializer for its type.
		var req																			= new ChallengeTeamRequest ();
		req.Chapter																		= challengeTeamInfo.chapterId;
		req.MobPartyCode																= challengeTeamInfo.partyId;
		
		Util.gameMan.msgMan.send (req.MajorId, req.MinorId, req, ThriftSerializerPool.getInstance ().getSerializer<ChallengeTeamRequest> ());
		
		// Flagging the challenge as in progress makes the isDoing check above drop further presses
		// until the flag clears.
		Util.gameMan.setDoing (GameMan.DoingThing.CHALLENGE_TEAM, 5f);
	}

	protected override void initialize()
	{
		base.initialize();
		registerNetworkMessage();
		Util.gameMan.guide.guideTriggeredCallbacks.Add (onGuideTriggered);
		Util.gameMan.guide.guideCompletedCallbacks.Add (onGuideCompleted);
	}

	protected override void terminate()
	{
		unregisterNetworkMessage();
		// Guide callback removal is skipped when the game manager is null or its object has
		// already been destroyed.
		if (Util.gameMan != null && Util.gameMan.gameObject)
		{
			Util.gameMan.guide.guideTriggeredCallbacks.Remove (onGuideTriggered);
			Util.gameMan.guide.guideCompletedCallbacks.Remove (onGuideCompleted);
		}
		base.terminate();
	}

	private void registerNetworkMessage()
	{
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_TEAM_RES, this.onChallengeTeamResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamResponse>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.CHALLENGE_TEAM_RES, this.onChallengeTeamResponse, ThriftSerializerPool.getInstance().getSerializer<ChallengeTeamResponse>().deserialize, true);
	}

	internal bool onChallengeTeamResponse(byte majorId, int minorId, object msg)
	{
		// Every path returns true. A null message only logs an error, a non-OK error code leaves
		// the panel open, and only success destroys it.
		var res																			=msg as ChallengeTeamResponse;
		if (res == null)
		{
			Debug.LogError ("Receive an interrupted ChallengeTeamResponse message.");
			return true;
		}
		
		if ((int)res.ErrorCode != (int)ChallengeTeamErrorCode.OK) {
			return true;
		}
		
		Util.nguiExtraMan.destroyWidget (this);
		
		return true;
	}
}
