/*
 * Shows a popup offering three paid tiers for raising one mine's output, and sends the chosen tier
 * to the server after the player confirms. `setup` stores the mine, and `initialize` binds each
 * tier button and label by its index 0 to 2. `starting` fills each label from the two static
 * arrays at the same index. A tier click asks for confirmation first; only the confirm callback
 * sends the request, sets the shared busy flag and closes the popup.
 */
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using MoeOfLegends;
public sealed class MineGoldDoublePanel : NGUIExtraWidget {
	//####################################################################################################################
	public static int[] INCREASE_PERCENT = new int[] { 15, 30, 50 };//提升百分比
	public static int[] PRICES = new int[] { 10, 20, 30 };
	//####################################################################################################################
	public NGUIExtraButton closeBtn ;
	/// <summary>
	/// Holds exactly three entries, matching the static arrays. Both loops run over this length and
	/// use it to index `descLabs`, `INCREASE_PERCENT` and `PRICES`.
	/// </summary>
	public NGUIExtraButton[] typeBtns = new NGUIExtraButton[3] ;
	public UILabel[] descLabs = new UILabel[3] ;
	//####################################################################################################################
	private AreaMineInfo mineInfo ;//加倍矿的信息
	//####################################################################################################################
	public MineGoldDoublePanel() {
		
	}
	//####################################################################################################################
	public void setup( AreaMineInfo mineInfo ) {
		// `onBtnTypeClicked` reads `MineId` from this field, so `setup` must run before any tier
		// button is clicked.
		this.mineInfo = mineInfo ;
	}
	//####################################################################################################################
	protected override void initialize() {
		base.initialize() ;
		//UI------------------------------------------
		if( this.closeBtn==null ) {
			this.closeBtn = this.getChildControl<NGUIExtraButton>( "btn_close" ) ;
		}
		// `closeBtn` may already be assigned in the scene; the click handler is added in either
		// case.
		this.closeBtn.clickCallbacks.Add( this.onBtnCloseClicked ) ;
		for( int typeBtnIdx=0; typeBtnIdx<this.typeBtns.Length; typeBtnIdx++ ) {
			this.typeBtns[typeBtnIdx] = this.getChildControl<NGUIExtraButton>( "btn_type_"+typeBtnIdx ) ;
			// The index stored in `UserData` is the only way `onBtnTypeClicked` knows which tier
			// was pressed, and it becomes `req.Type`.
			this.typeBtns[typeBtnIdx].UserData = typeBtnIdx ;
			this.typeBtns[typeBtnIdx].clickCallbacks.Add( this.onBtnTypeClicked ) ;
			this.descLabs[typeBtnIdx] = this.getChildControl<UILabel>( "lab_type_"+typeBtnIdx ) ;
		}
		//UI------------------------------------------
	}	
	//####################################################################################################################
	protected override void starting() {
		base.starting() ;
		for( int lIdx=0; lIdx<this.typeBtns.Length; lIdx++ ) {
			// For example, index 2 shows a 50% raise for 30 gold.
			this.descLabs[lIdx].text = string.Format( Util._("[fef49e]Increase mine production[-] [43ff3e]{0}%[-][fef49e], only need {1} gold coins[-]"), INCREASE_PERCENT[lIdx], PRICES[lIdx] ) ;
		}
	}
	//####################################################################################################################
	internal override void closing() {
		base.closing();
	}
	//####################################################################################################################
	protected override void terminate() {
		base.terminate() ;
	}
	//####################################################################################################################
	internal override void pushing( bool isIn, float delay ) {
		base.pushing( isIn, delay ) ;
	}
	//####################################################################################################################
	internal override void popping( bool isIn, float delay ) {
		base.popping( isIn, delay ) ;
	}
	//####################################################################################################################
	private void onBtnCloseClicked( NGUIExtraControl sender ) {
		Util.nguiExtraMan.destroyWidget( this ) ;
	}
	//####################################################################################################################
	private void onBtnTypeClicked( NGUIExtraControl sender ) {
		// `MINE_OPERATION` is the busy flag also checked by `MineInfoPanel`. While it is set,
		// clicks are silently ignored.
		if( Util.gameMan.isDoing( GameMan.DoingThing.MINE_OPERATION ) ) {
			return ;
		}
		// The request is built before the prompt and captured by the confirm callback. If the
		// prompt is not confirmed, nothing is sent.
		int type = ( int )sender.UserData ;
		//------------------------------------------------------------------------------------------------
		AreaMineGoldDoubleRequest req = new AreaMineGoldDoubleRequest() ;
		req.MineId = this.mineInfo.MineId ;
		req.Type = type ;
		//------------------------------------------------------------------------------------------------
		Util.nguiExtraMan.uiNotice.showPrompt( string.Format( Util._("Pay {0} gold coins to raise mine's output {1}%."),PRICES[type],INCREASE_PERCENT[type]), false, true, Color.clear, Color.clear, ( userData ) => {
			Util.gameMan.msgMan.send( req.MajorId, req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<AreaMineGoldDoubleRequest>()) ;
			// Marks mine operations busy for 5.0, so repeat clicks are blocked until the flag
			// clears. The popup is then destroyed.
			Util.gameMan.setDoing( GameMan.DoingThing.MINE_OPERATION, 5.0f ) ;
			Util.nguiExtraMan.destroyWidget( this ) ;
		}) ;
	}
}
