/*
 * A panel holding the three VipRewardItem rows of the check-in reward view. The caller fills it
 * through setup. starting then passes the same state to each row, with that row's array index as
 * its line. checkOut disables one row's button after a claim, and closeRewardPanel destroys the
 * panel.
 */
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
public sealed class VipRewardPanel : NGUIExtraWidget{
		// Fields
		
	public NGUIExtraButton closeBtn;
	private int checkOutTimeIndex = -1;
	private int curCheckOutTime = -1;
	/// <summary>
	/// The normal, VIP3 and VIP6 taken flags, forwarded unchanged to every row.
	/// </summary>
	private bool[] checkOutState = new bool[3];
		
		public VipRewardItem[] vipItem;

		public VipRewardPanel()
		{
		}
		
		/// <summary>
		/// This must run before starting, because starting copies these values into the rows.
		/// </summary>
		public void setup(int curCheckOut,int checkOutIndex,bool normalCheck,bool vip3Check,bool vip6Check)
		{
			this.curCheckOutTime = curCheckOut;
			this.checkOutTimeIndex = checkOutIndex;
			this.checkOutState[0] = normalCheck;
			this.checkOutState[1] = vip3Check;
			this.checkOutState[2] = vip6Check;
		}
		
		//领取签到,禁用vip reward item按钮
		public void checkOut(int checkOutIndex)
		{
			// checkOutIndex is a row index here, where 0 is normal, 1 is VIP3 and 2 is VIP6, not
			// the day index used by setup. It must be within vipItem.
			this.vipItem[checkOutIndex].setVipRewardBtnDisable(true);
		}
		
		public void closeRewardPanel()
		{
			this.onBtnCloseClicked(null);
		}
	
		//
		// Methods
		//
		protected override void initialize(){
			//generated
			base.initialize();
			if( (UnityEngine.Object)this.closeBtn == (UnityEngine.Object)null )
			{
				this.closeBtn = this.getChildControl<NGUIExtraButton>( "btn_close" );
			} 
			this.closeBtn.clickCallbacks.Add( new NGUIExtraControl.ClickCallback( this.onBtnCloseClicked ) );
		} // initialize
		
		protected override void starting(){
			base.starting();
			for(int i = 0; i < this.vipItem.Length;++i)
			{
				// Every row receives the same day, index and flags. Only the line argument i
				// differs.
				this.vipItem[i].setup(this.curCheckOutTime,this.checkOutTimeIndex,i,this.checkOutState[0],this.checkOutState[1],this.checkOutState[2]);
			}
		} // starting
	
		internal override void closing(){
			base.closing();
		} // closing
	
		protected override void terminate(){
			base.terminate();
		} // terminate
	
		internal override void pushing( bool isIn, float delay ){
			base.pushing( isIn, delay );
		} // pushing
	
		internal override void popping( bool isIn, float delay ){
			base.popping( isIn, delay );
		} // popping
	
		private void onBtnCloseClicked( NGUIExtraControl sender ){
			MoeOfLegends.Util.nguiExtraMan.destroyWidget( this );
		} // onBtnCloseClicked
}//class VipRewardPanel
