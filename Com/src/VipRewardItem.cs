/*
 * One row of the check-in reward panel: row 0 is the normal reward, row 1 the VIP3 reward and row
 * 2 the VIP6 reward. The owning panel calls setup with the day index, the current check-in index
 * and the three taken flags. starting then runs refreshRewardItem, which uses the day index to
 * pick a loot id from this row's array, fills up to three reward slots from the loot config, and
 * sets the claim button's text and state. A click on the button sends a PlayerCheckInRequest whose
 * Type is the row number, unless a check-in is already in progress.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using MoeOfLegends;
public sealed class VipRewardItem : NGUIExtraSubWidget{
		// Fields
		public NGUIExtraButton getStarReward;	//get current check in reward
		public UILabel condLab;
		private bool isClicked = false;
		
		/// <summary>
		/// The index of the check-in that can be claimed now. A row's button can become claimable
		/// only when curCheckOut equals this.
		/// </summary>
		private int checkOutIndex = -1;	//所有礼包的索引
		/// <summary>
		/// The day this row displays. It indexes the seven-entry loot arrays below, so it must be 0
		/// to 6.
		/// </summary>
		private int curCheckOut = -1;	//当前礼包的索引
		private int[] normalChekcOut = {40000001,40000002,40000003,40000004,40000005,40000006,40000007};	//普通礼包
		private int[] vip3CheckOut = {40000011,40000012,40000013,40000014,40000015,40000016,40000017};	//vip3 礼包
		private int[] vip6CheckOut = {40000021,40000022,40000023,40000024,40000025,40000026,40000027};	//vip6 礼包
		/// <summary>
		/// The row number, which selects both the loot array and the request Type sent on claim.
		/// </summary>
		private int line = -1;	//礼包所在的行数
		
		/// <summary>
		/// The taken flags for the normal, VIP3 and VIP6 rewards, in that order. true means already
		/// claimed.
		/// </summary>
		private bool[] checkOutState = new bool[3];
		public VipRewardItem()
		{
			
		}
		
		/// <summary>
		/// Only stores state. Nothing is drawn until refreshRewardItem runs, which starting does.
		/// </summary>
		public void setup(int curCheckOutTime,int checkOutTime,int lineIndex,bool normalCheck,bool vip3Check,bool vip6Check)
		{
			this.curCheckOut = curCheckOutTime;
			this.checkOutIndex = checkOutTime;
			this.line = lineIndex;
			this.checkOutState[0] = normalCheck;
			this.checkOutState[1] = vip3Check;
			this.checkOutState[2] = vip6Check;
		}
		//设置VIP奖励按钮可领取
		public void setVipRewardBtnEnable()
		{
			// The button is enabled with the claimable text. Only refreshRewardItem decides when
			// this applies.
			this.getStarReward.textLab.text = Util._("Can take reward");
			this.getStarReward.Enable = true;
		}
		//设置VIP奖励按钮不可领取
		public void setVipRewardBtnDisable(bool isAlreadyTaken)
		{
			// Both branches disable the button. The flag only chooses between the already-taken
			// text and the not-claimable text.
			if(isAlreadyTaken)
			{
				this.getStarReward.textLab.text =Util._("Accepted");
				this.getStarReward.Enable = false;
			}else
			{
				this.getStarReward.textLab.text =Util._("Cant take star reward");
				this.getStarReward.Enable = false;
			}
		}
		
		/// <summary>
		/// Any values assigned here are replaced in initialize by the children btn_reward_slot_0 to
		/// btn_reward_slot_2.
		/// </summary>
		public NGUIExtraIconButton[] rewardSlots = new NGUIExtraIconButton[3];
	
		//
		// Methods
		//
		public void freshRewardItem(){
			for( int i=0; i<this.rewardSlots.Length; ++i )
			{
				this.rewardSlots[i].gameObject.SetActive( false );
			} // for
		} // freshRewardItem
	
		public bool getClickedState(){
			return this.isClicked;
		} // getClickedState
	
		
		
		// load reward item picture 更换奖励道具图片
		public void setRewardItem( int idx, int invCode, long invCount )
		{
			// idx must be 0 to 2, within rewardSlots.
			this.rewardSlots[idx].gameObject.SetActive( true );
			
			// card code for "be inspected action"
			this.rewardSlots[idx].UserData = invCode;
			
			InvBaseConf.Info invInfo = Util.confMan.invBaseConf.getInfoById( invCode );
						
			// set sprite
			this.rewardSlots[idx].frameSpr.color = MOLStorage.getQualityColor( (MOLStorage.Quality)invInfo.quality );
			this.rewardSlots[idx].showFrame(true);
			this.rewardSlots[idx].txtLayers[0].text = invInfo.name;
			// A count of 1 or less leaves the count text blank. A count of 5 shows "5".
			if( invCount > 1 )
			{
				this.rewardSlots[idx].txtLayers[1].text = invCount.ToString();// item num
			}
			else
			{
				this.rewardSlots[idx].txtLayers[1].text = string.Empty;
			}//if
			
			// The icon loads asynchronously, and Util.onUISpriteLoaded applies the sprite name to
			// the slot's content sprite when the atlas arrives. The asset name is the file name
			// with ".unity3d" removed, so "a.unity3d" becomes "a".
			Util.resMan.loadResource( "prefabs/icons/" + invInfo.iconFileName,
			                           invInfo.iconFileName.Replace(".unity3d", string.Empty),
			                           typeof(UIAtlas), 0,
			                           Util.onUISpriteLoaded,
			                           new Util.UISpriteLoadedUserData(rewardSlots[idx].contentSpr, invInfo.iconSpriteName),
			                           "Icon", false, false );
		} // setRewardItem
		
		public void refreshRewardItem()
		{
			//判断行数
			switch(this.line)
			{
			case 0://第一行为普通奖励
				{
					// Only the first three loot entries are shown. Slots past the list's length
					// are not touched here and stay as they were.
					System.Collections.Generic.List<InvLootConf.Info> list = Util.confMan.invLootConf.getInfoById(normalChekcOut[this.curCheckOut]);
					for(int i = 0; i < 3;++i)
					{
						if(list.Count > i)
						{
						this.setRewardItem(i,list[i].invId,list[i].count);
						}
					}
				}
				// The normal row needs no VIP level. It is claimable only on the current check-in
				// index and while its flag is false.
				if(this.curCheckOut==this.checkOutIndex)// 如果是当前签到条目，如果可领取,设置可领取，否则则设置已领取
				{
						//判断是否可领取
					if(!this.checkOutState[0])
					{
						this.setVipRewardBtnEnable();
					}else// 已领取
					{
						this.setVipRewardBtnDisable(true);
					}
					
				}//end curcheck
				else	// 如果不是当前签到条目，则都不允许领取
				{
						this.setVipRewardBtnDisable(false);
				}
			
				break;
			case 1://第二行为VIP3奖励
				{
					System.Collections.Generic.List<InvLootConf.Info> list = Util.confMan.invLootConf.getInfoById(vip3CheckOut[this.curCheckOut]);
					for(int i = 0; i < 3;++i)
					{
						if(list.Count > i)
						{
						this.setRewardItem(i,list[i].invId,list[i].count);
						}
					}
				}
				//如果等级不够VIP3而进来
				if(Util.gameMan.tokens.getVipLevel() >= 3 && this.curCheckOut == this.checkOutIndex)//如果是当前签到条目
				{
						//判断是否可领取
					if(!this.checkOutState[1]) 
					{
						this.setVipRewardBtnEnable();
					}else// 已 领取
					{
						this.setVipRewardBtnDisable(true);
					}
				}else
				{
						this.setVipRewardBtnDisable(false);
				}
				break;
			case 2://第三行为VIP6奖励
				{
					// This mirrors the VIP3 row, with the VIP6 loot array and a minimum VIP level
					// of 6.
					System.Collections.Generic.List<InvLootConf.Info> list = Util.confMan.invLootConf.getInfoById(vip6CheckOut[this.curCheckOut]);
					for(int i = 0; i < 3;++i)
					{
						if(list.Count > i)
						{
						this.setRewardItem(i,list[i].invId,list[i].count);
						}
					}
				}
				//如果不够VIP6等级而进来
				if(Util.gameMan.tokens.getVipLevel() >= 6 && this.curCheckOut == this.checkOutIndex)//如果是当前领取按钮
				{
						//判断是否可领取
					if(!this.checkOutState[2]) 
					{
						this.setVipRewardBtnEnable();
					}else//已领取
					{
						this.setVipRewardBtnDisable(true);
					}
				}else
				{
						this.setVipRewardBtnDisable(false);
				}
				break;
			}
			
		}
		
		//
		// Methods
		//
		protected override void initialize(){
			//generated
			base.initialize();
			if( (UnityEngine.Object)this.getStarReward == (UnityEngine.Object)null )
			{
				this.getStarReward = this.getChildControl<NGUIExtraButton>( "btn_action" );
			} // if
			this.getStarReward.clickCallbacks.Add( new NGUIExtraControl.ClickCallback( this.onBtnGetRewardClicked ) );
			if( (UnityEngine.Object)this.condLab == (UnityEngine.Object)null )
			{
				this.condLab = this.getChildControl<UILabel>( "lab_condition" );
			} // if
			for (int i=0; i<this.rewardSlots.Length; ++i)
			{
				// Each slot click goes to MOLStorage.onBtnInventoryClicked. The slot's UserData is
				// set to the item id in setRewardItem.
				this.rewardSlots[i] = this.getChildControl<NGUIExtraIconButton>( "btn_reward_slot_" + i );
				this.rewardSlots[i].clickCallbacks.Add( MOLStorage.onBtnInventoryClicked );
			} // for
		} // initialize
		
		protected override void starting(){
			base.starting();
			//可领取类型问题
			this.refreshRewardItem();
		} // starting
		
		protected override void terminate(){
			base.terminate();
		} // terminate
		
		private void getVipReward(int checkIndex)
		{
			PlayerCheckInRequest req = null;
			// Each case sends the same request and differs only in Type. Values outside 0 to 2 do
			// nothing. While CHECK_IN is marked in progress, a click is dropped. After sending, it
			// is marked with the value 5.0f.
			switch(checkIndex)
			{
			case 0:	//normal reward
				if( Util.gameMan.isDoing( GameMan.DoingThing.CHECK_IN ) )
				{
					return;
				}
				req=new PlayerCheckInRequest();
				req.Type=0;
				Util.gameMan.msgMan.send(
					(byte)req.MajorId,
					(int)req.MinorId,
					req,
					ThriftSerializerPool.getInstance().getSerializer<PlayerCheckInRequest>(null) );
				Util.gameMan.setDoing( GameMan.DoingThing.CHECK_IN, 5.0f );
				break;
			case 1:	//vip3 reward
				if( Util.gameMan.isDoing( GameMan.DoingThing.CHECK_IN ) )
				{
					return;
				}
				req=new PlayerCheckInRequest();
				req.Type=1;
				Util.gameMan.msgMan.send(
					(byte)req.MajorId,
					(int)req.MinorId,
					req,
					ThriftSerializerPool.getInstance().getSerializer<PlayerCheckInRequest>(null) );
				Util.gameMan.setDoing( GameMan.DoingThing.CHECK_IN, 5.0f );
				break;
			case 2:	//vip6 reward
				if( Util.gameMan.isDoing( GameMan.DoingThing.CHECK_IN ) )
				{
					return;
				}
				req=new PlayerCheckInRequest();
				req.Type=2;
				Util.gameMan.msgMan.send(
					(byte)req.MajorId,
					(int)req.MinorId,
					req,
					ThriftSerializerPool.getInstance().getSerializer<PlayerCheckInRequest>(null) );
				Util.gameMan.setDoing( GameMan.DoingThing.CHECK_IN, 5.0f );
				break;
			default:
				break;
			}
			
		}
		private void onBtnGetRewardClicked( NGUIExtraControl sender )
		{
			// The row number is used as the reward type, so row 0 sends Type 0, and so on.
			this.getVipReward(this.line);//领取奖励
		} // onBtnGetRewardClicked
	
		private void onBtnFooClicked( NGUIExtraControl sender )
		{} // onBtnFooClicked
}//class VipRewardItem
