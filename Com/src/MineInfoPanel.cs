/*
 * Shows the details and actions for one selected mine slot, handling three cases: an empty slot, a
 * mine owned by someone else, or a mine owned by the local player. `refresh` must be called first;
 * it stores the mine, the slot group and the callbacks, computes the per-minute output and decides
 * which buttons are visible. `FixedUpdate` feeds elapsed time into `fixedUpdateTime` roughly once
 * per second, which advances the settled time and redraws the harvest amount. The button handlers
 * send occupy, attack, abandon, harvest and hide requests, each guarded by the shared
 * `MINE_OPERATION` busy flag. The raise button hands off to `MineGoldDoublePanel`.
 */
using UnityEngine;
using System;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using MoeOfLegends;

public class MineInfoPanel : NGUIExtraSubWidget {
	//#######################################################
	public static float[] GOLD_DOUBLE_FACTOR = new float[] {0.15f, 0.3f , 0.5f};//加倍产出加成
	//#######################################################
	public NGUIExtraButton occupyBtn ;
	public NGUIExtraButton harvestBtn ;
	public NGUIExtraButton hideBtn ;
	public NGUIExtraButton raiseBtn ;
	public NGUIExtraButton abandonBtn ;
	public NGUIExtraButton harvesAbandonBtn;
	public UILabel selectedOutputLab;//当前选中矿产量
	public UILabel selectedHarvestAmountLab;//当前选中矿已收获总量
	public TweenScale mineInfoPanel;
	//#######################################################
	private AreaMineInfo mineInfo ;
	private TimerInMillis timer ;
	private int groupIdx;
	/// <summary>
	/// Settled time is in milliseconds. `fixedUpdateTime` advances it and clamps it at 14400000,
	/// and harvest logic reads it as whole minutes.
	/// </summary>
	private long settledTime ;  //结算时长
	private restSelectedMineOutputLab restSelectedMine;
	/// <summary>
	/// Set in `refresh` from the VIP base scale plus the gold-double and hidden bonuses.
	/// </summary>
	private float factor; //产出因子
	private selectedMineNotShowInFight selectedMyMine;
	/// <summary>
	/// Milliseconds remaining; `fixedUpdateTime` counts it down and floors it at 0.
	/// </summary>
	private long remainTime ;
	/// <summary>
	/// `FixedUpdate` only runs the timer when this is true, so the harvest-amount label only ticks
	/// for the player's own mines.
	/// </summary>
	private bool isShowHarvestAmount = false;//矿非占有或劫夺中,都不显示收获数量
	/// <summary>
	/// Output per minute; `fixedUpdateTime` multiplies it by whole settled minutes to get the
	/// amount shown.
	/// </summary>
	private long outputOneMin;
	private setFocusLost setLostFocus;
	private setFocusOn setOnFocus;
	//#######################################################
	public MineInfoPanel() {
		
	}
	//#######################################################
	#region 获取面板数据和刷新方法
	public void setOpenMineInfoPanelCallback( selectedMineNotShowInFight selectedMine) {
		selectedMyMine = selectedMine;
	}
	/// <summary>
	/// Works in three passes over the same mine: first the factor and per-minute output, then the
	/// output label, then button visibility. The callbacks stored here are used later by
	/// `OnDisable` and the occupy flow.
	/// </summary>
	public void refresh( AreaMineInfo mineInfo ,AreaMineConf.Info mineConfInfo, int groupIdx,restSelectedMineOutputLab restSelected ,setFocusLost focusLost ,setFocusOn focusOn) {	
	
		AreaMineInfo areaMineInfo = null;
		this.mineInfo = mineInfo ;
		this.groupIdx = groupIdx;
		this.restSelectedMine = restSelected;
		this.setLostFocus = focusLost;
		this.setOnFocus = focusOn;
		this.selectedHarvestAmountLab.text = "--";
		// A null `MineId` means the slot is empty.
		if (mineInfo.MineId != null) {
			if (Util.gameMan.player.mines.ContainsKey (mineInfo.MineId)) {
				areaMineInfo = Util.gameMan.player.mines [mineInfo.MineId];
				if (areaMineInfo != null) {
					this.settledTime = areaMineInfo.Detail.SettledTime;
					// Example: VIP scale 1.0, gold-double type 1 (+0.3) and hidden (+0.5) give a
					// factor of 1.8. With a config output of 100, `outputOneMin` becomes 180.
					this.factor = Util.confMan.playerVipConf.getInfoByVip (Util.gameMan.tokens.getVipLevel ()).mineBaseOutputScale;
					if (areaMineInfo.Detail.IsGoldDouble) {
						factor += MineInfoPanel.GOLD_DOUBLE_FACTOR [areaMineInfo.Detail.GoldDoubleType];
					}
					if (areaMineInfo.Detail.IsHidden) {
						factor += 0.5f;//隐藏的矿物产出50%
					}
					isShowHarvestAmount = true;
					remainTime = areaMineInfo.Detail.RemainingTime;
					// Resets the timer so the first elapsed reading in `FixedUpdate` is measured
					// from this refresh.
					this.timer.update();
					outputOneMin = (long)(factor * mineConfInfo.output); //矿产量
			}
			} else {
				isShowHarvestAmount = false;
				// For a mine not in the player's list, the harvest label shows the owner's name
				// instead of an amount.
				selectedHarvestAmountLab.text=mineInfo.Detail.OwnerRoleName;
				outputOneMin =0L;
			}
		} else {
			isShowHarvestAmount = false;
			selectedHarvestAmountLab.text = Util._("Empty Mine");
			outputOneMin = 0L;
		}
		if (mineInfo.MineId != null) {
			// Ownership is tested by comparing the two id fields `Time` and `ClockSeqAndNode` with
			// the local player's id.
			if (mineInfo.Detail.OwnerPlayerId.Time == Util.gameMan.player.id.Time && mineInfo.Detail.OwnerPlayerId.ClockSeqAndNode == Util.gameMan.player.id.ClockSeqAndNode) {
				if(factor > 0){
					// Shows factor × output × 240 / 10000 to one decimal place. With factor 1.8
					// and output 100, that is 4.32, shown as "4.3".
					selectedOutputLab.text = string.Format ( Util._("[914a27]Mine Output[-][52a7ff]{0}W[-]"),
				                                    (factor * mineConfInfo.output * (1 * 60 * 4) / 10000f).ToString ("f1"));
				}else{
					selectedOutputLab.text = string.Format ( Util._("[914a27]Mine Output[-][52a7ff]{0}W[-]"),
				                                    (mineConfInfo.output * (1 * 60 * 4) / 10000f).ToString ("f1"));
				}

			}
			else{
				// Mines owned by other players and empty slots show the unscaled config output.
				selectedOutputLab.text = string.Format ( Util._("[914a27]Mine Output[-][52a7ff]{0}W[-]"),
				                                        (mineConfInfo.output * (1 * 60 * 4) / 10000f).ToString ("f1"));
			}
		} else {
			selectedOutputLab.text = string.Format ( Util._("[914a27]Mine Output[-][52a7ff]{0}W[-]"),
			                                        (mineConfInfo.output * (1 * 60 * 4) / 10000f).ToString ("f1"));
		}
		if (mineInfo.MineId != null) {
			if (mineInfo.Detail.OwnerPlayerId.Time == Util.gameMan.player.id.Time 
			    && mineInfo.Detail.OwnerPlayerId.ClockSeqAndNode == Util.gameMan.player.id.ClockSeqAndNode) {					
				if(mineInfo.Detail.RemainingTime <=0){//如果收获放弃按钮就不显示废弃收获,防止用户两个都点,多按钮都存在逻辑会搞混
					this.abandonBtn.CachedGo.SetActive(false);
					this.harvestBtn.CachedGo.SetActive(false);
					this.hideBtn.CachedGo.SetActive(false);
					this.raiseBtn.CachedGo.SetActive(false);
					this.occupyBtn.CachedGo.SetActive(false);
					this.harvesAbandonBtn.CachedGo.SetActive(true);		
				}else{
					this.abandonBtn.CachedGo.SetActive(true);
					this.harvestBtn.CachedGo.SetActive(true);
					this.hideBtn.CachedGo.SetActive(true);
					this.raiseBtn.CachedGo.SetActive(true);
					this.occupyBtn.CachedGo.SetActive(false);
					this.harvesAbandonBtn.CachedGo.SetActive(false);
					if(mineInfo.Detail.IsHidden || mineInfo.Detail.RemainingTime <=0){
						this.hideBtn.Enable = false;
					}else{
						this.hideBtn.Enable = true;
					}
					if(mineInfo.Detail.IsGoldDouble || mineInfo.Detail.RemainingTime <=0){
						this.raiseBtn.Enable = false;
					}else{
						this.raiseBtn.Enable = true;
					}
					this.occupyBtn.CachedGo.SetActive(false);
				}
				// Restarting the tween makes the panel replay its scale-in animation on every
				// refresh.
				this.mineInfoPanel.ResetToBeginning ();
				this.mineInfoPanel.PlayForward ();						
			} else {
				this.abandonBtn.CachedGo.SetActive(false);
				this.harvestBtn.CachedGo.SetActive(false);
				this.hideBtn.CachedGo.SetActive(false);
				this.raiseBtn.CachedGo.SetActive(false);
				this.harvesAbandonBtn.CachedGo.SetActive(false);
				// For another player's mine, the same occupy button is reskinned and relabelled
				// for robbing; its click handler is unchanged.
				this.occupyBtn.GetComponent<UIButton> ().normalSprite = "ui_sprscale_qiangkuanganniu4";
				this.occupyBtn.CachedGo.SetActive(true);
				this.occupyBtn.textLab.text = Util._("Mine_Rob");
				this.mineInfoPanel.ResetToBeginning ();
				this.mineInfoPanel.PlayForward ();
			}
		} else {
			this.abandonBtn.CachedGo.SetActive(false);
			this.harvestBtn.CachedGo.SetActive(false);
			this.hideBtn.CachedGo.SetActive(false);
			this.raiseBtn.CachedGo.SetActive(false);
			this.harvesAbandonBtn.CachedGo.SetActive(false);
			this.occupyBtn.CachedGo.SetActive(true);
			this.occupyBtn.textLab.text = Util._("Occupy");
			this.mineInfoPanel.ResetToBeginning();
			this.mineInfoPanel.PlayForward ();
		}
	}	
	#endregion 获取面板数据和刷新方法
	private void fixedUpdateTime( long elapsedTime ) {
		if( elapsedTime >= 1000 ) {		
			if (remainTime > 0) {
				remainTime -= elapsedTime;
				if (remainTime < 0) {
					remainTime = 0L;
				}
			}else{
				// Whenever the player owns any mine, the label set a few lines below overwrites
				// this empty text in the same call.
				selectedHarvestAmountLab.text= string.Empty;
			}
			// Uses whole minutes only. Example: settledTime 125000 ms gives 2 minutes, and with
			// `outputOneMin` 180 the label shows 360.
			long minsElapsed = settledTime /1000 /60;			
			if (Util.gameMan.player.mines.Count > 0) {
				selectedHarvestAmountLab.text = string.Format ("{0}[43ff31]{1}[-]", Util._ ("Amount Output"), (outputOneMin * minsElapsed).ToString());
			}
			// Settled time only grows while time remains, and stops at 14400000 ms. That is 240
			// minutes, the same 60 × 4 multiplier used in the output label.
			if (settledTime < 14400000 && remainTime > 0) {
				settledTime += elapsedTime;				
				if(settledTime>14400000){
					settledTime =14400000;
				}
			} 
		}
	}
	//#######################################################
	protected override void initialize() {
		base.initialize() ;
		//UI------------------------------------------
		if( this.selectedOutputLab==null ) {
			this.selectedOutputLab = this.getChildControl<UILabel>( "lab_mine_output" ) ;
		}
		
		if( this.selectedHarvestAmountLab==null ){
			this.selectedHarvestAmountLab = this.getChildControl<UILabel>( "lab_mine_total_output");
		}
		
		if( this.occupyBtn==null ) {
			this.occupyBtn = this.getChildControl<NGUIExtraButton>( "btn_occupy" ) ;
		}
		this.occupyBtn.clickCallbacks.Add( this.onBtnOccupyClicked ) ;
		
		if( this.harvestBtn==null ) {
			this.harvestBtn = this.getChildControl<NGUIExtraButton>( "btn_harvest" ) ;
		}
		this.harvestBtn.clickCallbacks.Add( this.onBtnHarvestClicked ) ;
		
		if( this.hideBtn==null ) {
			this.hideBtn = this.getChildControl<NGUIExtraButton>( "btn_hide" ) ;
		}
		this.hideBtn.clickCallbacks.Add( this.onBtnHideClicked ) ;		
		
		if( this.raiseBtn==null ) {
			this.raiseBtn = this.getChildControl<NGUIExtraButton>( "btn_raise" ) ;
		}
		this.raiseBtn.clickCallbacks.Add( this.onBtnRaiseClicked ) ;
		
		if( this.abandonBtn==null ) {
			this.abandonBtn = this.getChildControl<NGUIExtraButton>( "btn_abandon" ) ;
		}
		// A `UserData` of 0 selects the confirmation path in `onBtnAbandonClicked`; any other
		// value sends the abandon request immediately.
		this.abandonBtn.UserData = 0 ;
		this.abandonBtn.clickCallbacks.Add( this.onBtnAbandonClicked ) ;
		
		if( this.harvesAbandonBtn==null ) {
			this.harvesAbandonBtn = this.getChildControl<NGUIExtraButton>( "btn_harvest_abandon" ) ;
		}
		// The harvest-abandon button shares the harvest handler, so it sends a settle request and
		// not an abandon request.
		this.harvesAbandonBtn.clickCallbacks.Add( this.onBtnHarvestClicked ) ;
		
		if( this.mineInfoPanel==null ) {
			this.mineInfoPanel = this.getChildControl<TweenScale>( "panel_mine_info" ) ;			
		}
		// `onPanelScaleFinished` is registered to run when the panel's scale tween ends.
		this.mineInfoPanel.SetOnFinished(this.onPanelScaleFinished);
		
		//UI------------------------------------------
		this.timer = new TimerInMillis() ;
	}	
	//#######################################################
	protected override void starting() {
		base.starting() ;
	}
	//#######################################################
	protected override void terminate() {
		base.terminate() ;
	}
	/// <summary>
	/// `OnDisable` and `OnEnable` are Unity messages. They invoke the delegates supplied through
	/// `refresh` and `setOpenMineInfoPanelCallback`, when those have been set.
	/// </summary>
	internal void OnDisable(){
		if (restSelectedMine != null) {
			restSelectedMine();
		}
	}
	internal void OnEnable(){
		if (selectedMyMine != null) {
			selectedMyMine();
		}
	}
	//#######################################################
	private void FixedUpdate() {
		if( this.isShowHarvestAmount ) {//非占领矿不显示矿收获数量,只显示英魂名字
			long elapsedTime = this.timer.getElapsedTime() ;
			if( elapsedTime >= 1000 ) {
				this.fixedUpdateTime( elapsedTime ) ;
				this.timer.update() ;
			}
		}		
	}
	//#######################################################
	private void onBtnOccupyClicked( NGUIExtraControl sender ) {
		if( Util.gameMan.isDoing( GameMan.DoingThing.MINE_OPERATION ) ) {
			return ;
		}

        // If the token value at index 3 is below 10, `onNoMorePhysicalPower` handles it and the
        // occupy attempt stops.
        if( Util.gameMan.tokens.values[3] < 10 ) {
            Util.gameMan.tokens.onNoMorePhysicalPower();
            return;
        }

		// This runs before the fighting check, so focus is dropped even when the attempt ends with
		// the fighting notice.
		this.setLostFocus();
		if( this.mineInfo.IsFighting ) {
			Util.nguiExtraMan.uiNotice.showNotice( Util._( "the mine is in fighting" ), Color.clear, Color.clear ) ;
			return ;
		}
        long nextVipNeedMainCityLevel = 0 ;
        int nextVip = 0 ;
        Func<PlayerVipConf.Info,long> purseAction = v => {
            return v.mineCount ;
        };
		PlayerVipConf.Info currVipInfo = null;
        // Using `mineCount` as the selector, this fills `nextVip` and `currVipInfo`. The prompt
        // below reads `currVipInfo.mineCount`, while the limit itself comes from the VIP info
        // looked up by the current level.
        Util.gameMan.tokens.getNextVipLevel( purseAction, out nextVipNeedMainCityLevel, out nextVip , out currVipInfo ) ;
        PlayerVipConf.Info currVIPInfo = Util.confMan.playerVipConf.getInfoByVip( Util.gameMan.tokens.getVipLevel() ) ;
        long maxMineCount = currVIPInfo.mineCount ;
        if( Util.gameMan.player.mines.Count >= maxMineCount ) {
			// A `nextVip` of `int.MaxValue` means no higher tier exists, so a plain notice
			// replaces the recharge prompt.
			if (nextVip >= int.MaxValue) {
				Util.nguiExtraMan.uiNotice.showNotice (Util._ ("Your mine count reach the limit"), Color.clear, Color.clear);
			} else {
				Util.nguiExtraMan.uiNotice.showPrompt (string.Format (Util._ ("I'm sorry, today you mine count has run out, immediately recharge VIP{0} immediately increase the upper limit {1}!"), nextVip, currVipInfo.mineCount), false, true, Color.clear, Color.clear, (userData) => {
					Util.nguiExtraMan.showWidget ("UI/panel_vip", "panel_vip");
				});
			}
            return ;
        }
        // Wraps the attack: `battleBeforeTipFormationDialogue` receives `battleAction`, which
        // sends the attack for this group and slot, sets the busy flag for 5.0 and shows the fight
        // mask.
        Action onStarFightBtnClicked = () => {
            Action battleAction = () => {
                AreaMineAttackRequest req = new AreaMineAttackRequest();
                req.GroupIdx = groupIdx;
                req.SlotIdx = this.mineInfo.Detail.SlotIdx;
                Util.gameMan.msgMan.send(req.MajorId, req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<AreaMineAttackRequest>());
                Util.gameMan.setDoing(GameMan.DoingThing.MINE_OPERATION, 5.0f);
                Util.gameMan.maskPanel.showFightMask () ;
            };
            MOLPlayer.battleBeforeTipFormationDialogue( battleAction, null ); 
        };
        //检查主将阵法------------------------------------------
        if( Util.gameMan.storage.getInventoriesByFilter( MOLStorage.SlotType.PET, (inv)=>{
            return true ;
        }).Count == 0 - 0 ) {
            onStarFightBtnClicked() ;
        } else {
            Util.nguiExtraMan.showWidgetWithLoading( "UI/panel_pet2", "panel_pet", ( w ) => {
                PetPanel2 panel = w as PetPanel2 ;
                panel.setup( 2, true, null ) ;
                panel.openMineFormationMode( onStarFightBtnClicked ) ;
				Action closeAction = () => {
						this.setOnFocus ();
				};
				panel.setCloseCallback (closeAction);
			} ) ; 
        }
	}
	//#############################################################################
	private void onBtnAbandonClicked( NGUIExtraControl sender ) {
		// `abandonBtn` is given `UserData` 0 in `initialize`.
		int type = ( int )sender.UserData ;
		if( type == 0 ) {
			if( Util.gameMan.isDoing( GameMan.DoingThing.MINE_OPERATION ) ) {
				return ;
			}
			AreaMineAbandonRequest request = new AreaMineAbandonRequest() ;
			request.MineId = this.mineInfo.MineId ;
			Util.nguiExtraMan.uiNotice.showPrompt( Util._( "To give up mine" ), false, true, Color.clear, Color.clear, ( userData ) => {
				Util.gameMan.msgMan.send( request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<AreaMineAbandonRequest>()) ;
				Util.gameMan.setDoing( GameMan.DoingThing.MINE_OPERATION, 5.0f ) ;
			}) ;
		} else {//废弃收获
			if( Util.gameMan.isDoing( GameMan.DoingThing.MINE_OPERATION ) ) {
				return ;
			}
			AreaMineAbandonRequest request = new AreaMineAbandonRequest() ;
			request.MineId = this.mineInfo.MineId ;
			Util.gameMan.msgMan.send( request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<AreaMineAbandonRequest>()) ;
			Util.gameMan.setDoing( GameMan.DoingThing.MINE_OPERATION, 5.0f ) ;
		}
	}
	//#############################################################################
	private void onBtnHarvestClicked( NGUIExtraControl sender ) {
		if( Util.gameMan.isDoing( GameMan.DoingThing.MINE_OPERATION ) ) {
			return ;
		}
		// Counts whole minutes of settled time. For example, 59999 ms gives 0, so harvesting is
		// refused until at least one full minute has accrued.
		long remainMins = this.settledTime / 1000 / 60 ;
		if( remainMins == 0 ) {
			Util.nguiExtraMan.uiNotice.showNotice( Util._( "The mine is mining, please harvest later" ), Color.clear, Color.clear ) ;
			return ;
		}
		AreaMineSettleRequest request = new AreaMineSettleRequest() ;
		request.MineId = this.mineInfo.MineId ;
		Util.gameMan.msgMan.send( request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<AreaMineSettleRequest>() ) ;
		Util.gameMan.setDoing( GameMan.DoingThing.MINE_OPERATION, 5.0f ) ;
	}
	//#############################################################################
	private void onBtnHideClicked( NGUIExtraControl sender ) {
		// Hide and raise both require role level 20, and that check comes before the busy flag.
		if (Util.gameMan.hero.level < 20) {
			Util.nguiExtraMan.uiNotice.showNotice( string.Format( Util._("Require Role Level: {0}"), 20), Color.clear, Color.clear ) ;
			return ;
		}
		if( Util.gameMan.isDoing( GameMan.DoingThing.MINE_OPERATION ) ) {
			return ;
		}
		if( this.mineInfo.Detail.IsHidden ) {
			Util.nguiExtraMan.uiNotice.showNotice( Util._( "The mine is hidden already" ), Color.clear, Color.clear ) ;
			return ;
		}
		AreaMineHideRequest request = new AreaMineHideRequest() ;
		request.MineId = this.mineInfo.MineId ;
		Util.nguiExtraMan.uiNotice.showPrompt( Util._( "To hide mine you will get surprise" ), false, true, Color.clear, Color.clear, ( userData ) => {
			// The button is disabled as soon as the player confirms, before any server reply.
			// `refresh` sets it again from `IsHidden` and the remaining time.
			this.hideBtn.Enable = false ;
			Util.gameMan.msgMan.send( request.MajorId, request.MinorId, request, ThriftSerializerPool.getInstance().getSerializer<AreaMineHideRequest>()) ;
			Util.gameMan.setDoing( GameMan.DoingThing.MINE_OPERATION, 5.0f ) ;
		}) ;
	}
	//#############################################################################
	private void onBtnRaiseClicked( NGUIExtraControl sender ) {
		if (Util.gameMan.hero.level < 20) {
			Util.nguiExtraMan.uiNotice.showNotice( string.Format( Util._("Require Role Level: {0}"), 20), Color.clear, Color.clear ) ;
			return ;
		}
		if( Util.gameMan.isDoing( GameMan.DoingThing.MINE_OPERATION ) ) {
			return ;
		}
		if( this.mineInfo.Detail.IsGoldDouble ) {
			Util.nguiExtraMan.uiNotice.showNotice( Util._( "The mine is gold double already" ), Color.clear, Color.clear ) ;
			return ;
		}
		// Raising is handed to `MineGoldDoublePanel`, which does its own confirmation and sends
		// the request.
		MineGoldDoublePanel widget = Util.nguiExtraMan.showWidget( "UI/panel_mine_gold_double", "panel_mine_gold_double" ) as MineGoldDoublePanel ;
		widget.setup( this.mineInfo ) ;
	}
	//#############################################################################
	private void onPanelScaleFinished() {//动画完成之后调用
		if (harvestBtn.GetComponentInChildren<TweenScale> () != null) {
		}
		if (raiseBtn.GetComponentInChildren<TweenScale> () != null) {
		}
		if (hideBtn.GetComponentInChildren<TweenScale> () != null) {
		}
		if (abandonBtn.GetComponentInChildren<TweenScale> () != null) {
		}
		if (occupyBtn.GetComponentInChildren<TweenScale> () != null) {
		}
	}
	//#############################################################################
}
