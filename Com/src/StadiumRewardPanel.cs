/*
 * Shows the single-arena reward for a ranking and the extra rewards for four consecutive rankings
 * in a leaderboard group, and claims the reward from the game server. setup fills the labels and
 * stores a callback. The button either sends a claim request or closes the panel, and a successful
 * response clears the claim flag, runs the callback and destroys the panel. initialize registers
 * the response handler and terminate removes it.
 */
using UnityEngine;

using Org.ValvoLix.Roc;

using MoeOfLegends;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// Invoked with no arguments after the server confirms a claimed reward.
/// </summary>
public delegate void callBackGetStadiumRewardOpenBox();

public sealed class StadiumRewardPanel : NGUIExtraWidget
{
	public NGUIExtraButton closeBtn;
	public NGUIExtraIconButton[] rewardIcons;
	public UILabel[] extraCoin = new UILabel[4];
	public UILabel[] extraHonour = new UILabel[4];
	public UILabel getCoin;
	public UILabel getHonour;
	public UILabel teamTitleLab;
	public UILabel myTitleLab;
	private int ranking;
	private int leaderboardInd;
	private bool isCanTakeReward;
	private callBackGetStadiumRewardOpenBox openBoxCallBack;

	/// <summary>
	/// Rankings of 1000 or more all read the entry for 1000. The four extra rows read rankings
	/// leaderboardIndex*200 through leaderboardIndex*200+3, so index 2 reads 400 to 403. The
	/// callback must not be null, because a successful response invokes it without a check.
	/// </summary>
	public void setup(int leaderboardIndex, string teamName, int currentRanking, bool isTakeReward, callBackGetStadiumRewardOpenBox onBoxOpenCallBack)
	{
		leaderboardInd = leaderboardIndex;
		ranking = currentRanking;
		if(ranking >= 1000)
		{
			ranking = 1000;
		}
		ArenaSingleRewardConf.Info extraInfo = Util.confMan.arenaSingleRewardConf.getInfoByRanking((int)ranking);
		getCoin.text = extraInfo.count.ToString();
		getHonour.text = extraInfo.honor.ToString();
		for(int i = 0; i < 4; i++)
		{
			ArenaSingleRewardConf.Info info = Util.confMan.arenaSingleRewardConf.getInfoByRanking((int)(leaderboardInd * 200 + i));
			extraCoin[i].text = info.count.ToString();
			extraHonour[i].text = info.honor.ToString();
		}
		isCanTakeReward = isTakeReward;
		if(isTakeReward)
		{
			closeBtn.textLab.text = Util.@_("Take Stadium Reward");
			myTitleLab.text = Util.@_("Current Stadium Reward");
		}
		else
		{
			closeBtn.textLab.text = Util.@_("Click to wait");
			myTitleLab.text = Util.@_("Later Stadium Reward");
		}
		teamTitleLab.text = string.Format("{0}{1}", teamName, Util.@_("Extra Stadium Reward"));
		openBoxCallBack = onBoxOpenCallBack;
	}
	
	protected override void starting()
	{
		base.starting();
	}

	internal override void closing()
	{
		base.closing();
	}

	internal override void pushing(bool isIn, float delay)
	{
		base.pushing(isIn, delay);
	}
	
	internal override void popping(bool isIn, float delay)
	{
		base.popping(isIn, delay);
	}
	
	private void onBtnCloseClicked(NGUIExtraControl sender)
	{
		if(isCanTakeReward)
		{
			// While an arena operation is marked in progress, repeat clicks send nothing; the mark
			// set below is given 5 seconds.
			if (Util.gameMan.isDoing(GameMan.DoingThing.SINGLE_ARENA_OPERATION))
				return;
			ArenaSingleGetRewardRequest request = new ArenaSingleGetRewardRequest();
			
			Util.gameMan.msgMan.send((byte)request.MajorId, (int)request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleGetRewardRequest>());
			Util.gameMan.setDoing(GameMan.DoingThing.SINGLE_ARENA_OPERATION, 5.0f);
		}
		else
		{
			Util.nguiExtraMan.destroyWidget(this);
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
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_GET_REWARD_RES, this.onArenaSingleGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleGetRewardResponse>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.ARENA_SINGLE_GET_REWARD_RES, this.onArenaSingleGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<ArenaSingleGetRewardResponse>().deserialize, true);
	}

	private bool onArenaSingleGetRewardResponse(byte majorId, int minorId, object msg)
	{
		ArenaSingleGetRewardResponse response = msg as ArenaSingleGetRewardResponse;
		if(response != null)
		{
			// Any other error code leaves the panel open and the claim flag unchanged; the handler
			// returns true in every case.
			if(response.ErrorCode == ArenaSingleGetRewardErrorCode.OK)
			{
				Util.gameMan.leaderboard.canGetRewardFlag = false;
				openBoxCallBack();
				Util.nguiExtraMan.destroyWidget(this);
			}
			
		}
		else
		{
			Debug.LogError("Receive corrupted ArenaSingleGetRewardResponse.");
		}
		return true;
	}
}
