/*
 * Shows one invitation reward tier: a description of how many invited players must reach a level,
 * with capped progress, up to three reward item buttons, and a claim button. initialize finds the
 * buttons and hooks their clicks, and it must run before setup, which reads those buttons and
 * fills them from the public fields. Clicking the claim button sends a claim request for this
 * tier's typeInx to the game server.
 */
using UnityEngine;
using System;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using Fenbemex.ExMethod.Collection;
using MoeOfLegends;

public sealed class InvitationPanelRewardItem : NGUIExtraSubWidget {
	// ------------------------------ initialized values ------------------------------
	public int typeInx;
	public int targetPersonCount;
	public int currPersonCount;
	public int targetLv;
	public bool isGetRewarded;
	public int[ ] rewardInvCodeArr;
	public int[ ] rewardInvCountArr;

	public NGUIExtraIconButton[ ] rewardBtnArr;
	public NGUIExtraButton getRewardBtn;
	// ------------------------------ initialized values ------------------------------

	public UILabel descLab {
		// Found under the parent of the first reward button, so initialize must have filled
		// rewardBtnArr before this is read.
		get {
			return this.rewardBtnArr [ 0 ].transform.parent.FindAllChild<UILabel> ( "right_bottom_desc" );
		}
	}
	/// <summary>
	/// 初始化设置
	/// </summary>
	public void setup ( ) {
		var targetPersonCountColorText = string.Format ( "[ffd117]{0}[-]", this.targetPersonCount );
		var targetLvColorText = string.Format ( "[ffd117]{0}[-]", this.targetLv );
		var descText = string.Format ( Util._ ( "{0} invited players have arrived at level {1}" ), targetPersonCountColorText, targetLvColorText );
		// The progress shown is capped at the target: with 5 current and 3 target it reads (3/3).
		this.descLab.text = string.Format ( "{0}[ffd117]\n({1}/{2})[-]", descText, Math.Min ( this.currPersonCount, this.targetPersonCount ), this.targetPersonCount );

		// Every button is hidden first so slots beyond the reward count stay hidden; the loop
		// below shows one button per reward.
		this.rewardBtnArr.ForEach ( m => m.CachedGo.SetActive ( false ) );
		// Claimable only when the tier is not yet claimed and the current count has reached the
		// target.
		getRewardBtn.Enable = isGetRewarded == false && currPersonCount >= targetPersonCount && isGetRewarded == false;
		getRewardBtn.textLab.text = isGetRewarded ? Util._ ( "got" ) : ( currPersonCount >= targetPersonCount && isGetRewarded == false ) ? Util._ ( "Can Get" ) : Util._ ( "Not Get" );

		// rewardBtnArr and rewardInvCountArr are indexed by the same i, so both must hold at least
		// as many entries as rewardInvCodeArr.
		for ( int i = 0; i < this.rewardInvCodeArr.Length; ++i ) {
			var invCode = this.rewardInvCodeArr [ i ];
			var invInfo = Util.confMan.invBaseConf.getInfoById ( invCode );

			rewardBtnArr [ i ].UserData = invCode;
			rewardBtnArr [ i ].txtLayers [ 0 ].text = invInfo.name;
			// A count of 1 shows no number, while a count of 2 shows "2".
			rewardBtnArr [ i ].transform.FindAllChild<UILabel> ( "lab_count" ).text = rewardInvCountArr [ i ] == 1 ? string.Empty : rewardInvCountArr [ i ].ToString ( );
			rewardBtnArr [ i ].CachedGo.SetActive ( true );
			rewardBtnArr [ i ].frameSpr.color = MOLStorage.getQualityColor ( ( MOLStorage.Quality )invInfo.quality );
			// 图标
			if ( rewardBtnArr [ i ].contentSpr.spriteName != invInfo.iconFileName.Replace ( ".unity3d", string.Empty ) ) {
				Util.resMan.loadResource ( "prefabs/icons/" + invInfo.iconFileName, invInfo.iconFileName.Replace ( ".unity3d", string.Empty ), typeof ( UIAtlas ), 0
					, new ResourceMan.LoadingCallback ( Util.onUISpriteLoaded ), new Util.UISpriteLoadedUserData ( rewardBtnArr [ i ].contentSpr, invInfo.iconSpriteName ), "Icon", false, false );
			}
		}
	}

	protected override void initialize ( ) {
		base.initialize ( );
		// Collects three reward buttons whose names follow the numbered pattern.
		rewardBtnArr = transform.FindArrayAllChild<NGUIExtraIconButton> ( "btn_through_friends_reward_icon{0}", 3 );
		getRewardBtn = transform.FindAllChild<NGUIExtraButton> ( "btn_get_panel" );
		getRewardBtn.clickCallbacks.Add ( this.onBtnGetRewardClicked );
		rewardBtnArr.ForEach ( m => m.clickCallbacks.Add ( MOLStorage.onBtnInventoryClicked ) );
	}

	protected override void starting ( ) {
		base.starting ( );
	}

	protected override void terminate ( ) {
		base.terminate ( );
	}
	/// <summary>
	/// 请求领取
	/// </summary>
	private void onBtnGetRewardClicked ( NGUIExtraControl sender ) {
		var req = new PlayerInvitationGetRewardRequest ( );
		req.Type = typeInx;

		Util.gameMan.msgMan.send ( ( byte )req.MajorId, ( int )req.MinorId, req, ThriftSerializerPool.getInstance ( ).getSerializer<PlayerInvitationGetRewardRequest> ( ) );
	}
}
