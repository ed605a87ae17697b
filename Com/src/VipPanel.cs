/*
 * Shows the player's VIP level, recharge progress toward the next level, and a pageable view of
 * each VIP level's reward description. starting calls refreshVipLevel, which reads the level and
 * sets pageLevel, then draws the first page with refreshVipPage. After that, the arrow buttons and
 * horizontal swipes move pageLevel and redraw. fixedUpdate detects swipes through checkMouseMove,
 * which keeps press and release positions in mousePos1 and mousePos2 across frames. Both close and
 * recharge destroy the widget, and close also opens recharge only if isFromRechargePanel(true) was
 * called beforehand.
 */
using UnityEngine;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Org.ValvoLix.Roc;
using MoeOfLegends;

public sealed class VipPanel : NGUIExtraWidget
{
		public NGUIExtraButton closeBtn;
		public NGUIExtraButton rechargeBtn;
		
		public UISlider vipExpSld;	//vip exp process
		public UILabel yourCurrentVipLevelLab;	//your vip level
		public UILabel yourVipExpLab;	//vip exp process
		
		public UILabel nextVipPayExplanLab;	//how many money you need pay to vip next level
		
		public UILabel nextLevelLab;	//next vip level
		public UILabel yourCrrentLevelInExplanLab;	//в╪Т╦vip level in explan
		public UILabel currentVipLevelExplanLab;	//your vip level explan
		
		public UILabel vipLevelDescLab;	//vip level reward
		public NGUIExtraButton arrowLeftBtn;
		public NGUIExtraButton arrowRightBtn;
		public UILabel vipPrevLevelLab;	//current vip page previous vip level
		public UILabel vipNextLevelLab;	//current vip page next vip level
		public UILabel currentVipPageLab;	//current at what vip page
		public UILabel becomeToVipLab;	//о╪╠тоЩ╩ганo become to vip
		
		private Vector3 mousePos1 = Vector3.zero;
		private Vector3 mousePos2 = Vector3.zero;
		/// <summary>
		/// True while the left mouse button or touch is held and its press position is stored in
		/// mousePos1.
		/// </summary>
		private bool bInitMouse;
		
		private int yourCurrentVipLevel;
		/// <summary>
		/// The VIP level whose reward description is on screen, kept between 1 and 15 by the arrow
		/// handlers.
		/// </summary>
		private int pageLevel;
		private bool isFromRecharge;
		
		/// <summary>
		/// Call this before the user closes the panel, so that onBtnCloseClicked knows whether to
		/// return to the recharge screen.
		/// </summary>
		public void isFromRechargePanel(bool isFrom)
		{
			this.isFromRecharge = isFrom;
		}
		protected override void initialize()
        {
            base.initialize();
			
			if(closeBtn == null)
			{
				closeBtn = this.getChildControl<NGUIExtraButton>("btn_close");
			}
			closeBtn.clickCallbacks.Add(this.onBtnCloseClicked);
			
			if(rechargeBtn == null)
			{
				rechargeBtn = this.getChildControl<NGUIExtraButton>("btn_recharge");
			}
			rechargeBtn.clickCallbacks.Add(this.onBtnRechargeClicked);
			
			if(vipExpSld == null)
			{
				vipExpSld = this.getChildControl<UISlider>("exp_process");
			}
			if(yourCurrentVipLevelLab == null)
			{
				yourCurrentVipLevelLab = this.getChildControl<UILabel>("lab_vip_current_level");
			}
			if(yourVipExpLab == null)
			{
				yourVipExpLab = this.getChildControl<UILabel>("lab_vip_exp");
			}
			if(nextVipPayExplanLab == null)
			{
				nextVipPayExplanLab = this.getChildControl<UILabel>("next_vip_explan_2");
			}
			if(nextLevelLab ==null)
			{
				nextLevelLab = this.getChildControl<UILabel>("lab_next_vip_level");
			}
			if(yourCrrentLevelInExplanLab == null)
			{
				yourCrrentLevelInExplanLab = this.getChildControl<UILabel>("lab_current_vip_level");
			}
			if(currentVipLevelExplanLab == null)
			{
				currentVipLevelExplanLab = this.getChildControl<UILabel>("lab_current_vip_explan");
			}
			if(vipLevelDescLab == null)
			{
				vipLevelDescLab = this.getChildControl<UILabel>("lab_vip_desc");
			}
			if(arrowLeftBtn == null)
			{
				arrowLeftBtn = this.getChildControl<NGUIExtraButton>("btn_arrow_left");
			}
			arrowLeftBtn.clickCallbacks.Add(this.onBtnArrowLeftClicked);
			if(arrowRightBtn == null)
			{
				arrowRightBtn = this.getChildControl<NGUIExtraButton>("btn_arrow_right");
			}
			arrowRightBtn.clickCallbacks.Add(this.onBtnArrowRightClicked);
			if(vipPrevLevelLab == null)
			{
				vipPrevLevelLab = this.getChildControl<UILabel>("lab_vip_prev_level");
			}
			if(vipNextLevelLab == null)
			{
				vipNextLevelLab = this.getChildControl<UILabel>("lab_vip_next_level");
			}
			if(currentVipPageLab == null)
			{
				currentVipPageLab = this.getChildControl<UILabel>("lab_current_vip_page");
			}
			if(becomeToVipLab == null)
			{
				becomeToVipLab = this.getChildControl<UILabel>("lab_become_to_vip");
			}
		} // initialize
	
		protected override void starting(){
			base.starting();
			this.refreshVipLevel();
			// A level-0 player has no reward page of their own, so the view starts on VIP 1. This
			// overrides the pageLevel of 0 that refreshVipLevel just set.
			if( this.yourCurrentVipLevel == 0 )
			{
				this.pageLevel = 1;
				this.refreshVipPage( this.yourCurrentVipLevel + 1);
			}else{
				this.refreshVipPage( this.yourCurrentVipLevel );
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
		
		internal override void fixedUpdate ()
		{
			base.fixedUpdate ();
			// checkMouseMove is true on only one frame per gesture, the one after release. So each
			// swipe turns at most one page.
			if(this.checkMouseMove())
			{			
                // Dragging to the right goes back one page and dragging to the left goes forward.
                // The drag must cover a third of the screen width, computed with integer division:
                // on a 960-pixel screen that is 320 pixels. The handlers get a null sender and
                // clamp pageLevel themselves, even when the matching arrow button is hidden.
                if (this.mousePos2.x - this.mousePos1.x > 0)
                {
                    if (System.Math.Abs(this.mousePos2.x - this.mousePos1.x) >= Screen.width / 3)
                    {
						this.onBtnArrowLeftClicked(null);
                    }
                }
                else
                {
                    if (System.Math.Abs(this.mousePos2.x - this.mousePos1.x) >= Screen.width / 3)
                    {
						this.onBtnArrowRightClicked(null);
                    }
                }
            }
		}
		
		private bool checkMouseMove(){
			// On the first frame the button is down, it records the press position. On the first
			// frame after it is released, it records the release position, clears the flag and
			// returns true once.
			if (Input.GetMouseButton(0))
			{
				if (!this.bInitMouse)// init mouse
	            {
					this.mousePos1.x = Input.mousePosition.x;
					this.mousePos1.y = Input.mousePosition.y;
                    this.bInitMouse = true;
	            }
			}
			else if (this.bInitMouse)
            {
                this.mousePos2.x = Input.mousePosition.x;
                this.mousePos2.y = Input.mousePosition.y;
                this.bInitMouse = false;
				return true;
            }
			return false;
		}
		
		private void refreshVipLevel()
		{
			this.yourCurrentVipLevel = Util.gameMan.tokens.getVipLevel();
			this.yourCurrentVipLevelLab.text = this.yourCurrentVipLevel.ToString();
			this.yourCrrentLevelInExplanLab.text = this.yourCurrentVipLevel.ToString();
			// 15 is treated as the top VIP level, so the next-level label repeats 15 instead of
			// showing 16.
			if(this.yourCurrentVipLevel == 15)//if your are the last level ,you can't upgrade
			{
				this.nextLevelLab.text = (15).ToString();
			}else{
				//next vip level = your current level + 1 
				this.nextLevelLab.text = (this.yourCurrentVipLevel + 1).ToString();
			}
			PlayerVipConf.Info vip;
			//if you are not at the maxium level
			if(this.yourCurrentVipLevel != 15)
			{
				// Progress is total recharge over the next level's threshold. For example, 300
				// recharged against a threshold of 500 shows "300/500" with the slider at 0.6. At
				// level 15 the current level's own threshold is used instead.
				this.yourVipExpLab.text = string.Format("{0}/{1}",Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SUM_RECHARGE],Util.confMan.playerVipConf.getInfoByVip(this.yourCurrentVipLevel + 1).recharge);
				this.vipExpSld.value = (float)(Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SUM_RECHARGE])/(float)( Util.confMan.playerVipConf.getInfoByVip(this.yourCurrentVipLevel + 1).recharge );
				this.currentVipLevelExplanLab.text = Util.confMan.playerVipConf.getInfoByVip(this.yourCurrentVipLevel).title;
				vip = Util.confMan.playerVipConf.getInfoByVip(this.yourCurrentVipLevel + 1);
			}else
			{
				this.yourVipExpLab.text = string.Format("{0}/{1}",Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SUM_RECHARGE],Util.confMan.playerVipConf.getInfoByVip(this.yourCurrentVipLevel).recharge);
				this.vipExpSld.value = (float)(Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SUM_RECHARGE])/(float)( Util.confMan.playerVipConf.getInfoByVip(this.yourCurrentVipLevel).recharge );
				this.currentVipLevelExplanLab.text = Util.confMan.playerVipConf.getInfoByVip(this.yourCurrentVipLevel).title;
				vip = Util.confMan.playerVipConf.getInfoByVip(this.yourCurrentVipLevel);
			}
			// vip is the level the player is working toward, or level 15 itself at the top. If the
			// player is still short, the label shows the remaining amount (500 - 300 = 200).
			// Otherwise it shows the max-level text.
			if(Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SUM_RECHARGE] < vip.recharge)
			{
				this.nextVipPayExplanLab.text = string.Format(Util._("You just recharge[ffd906]{0}[-]golden,will upgrade to next level"),(vip.recharge - Util.gameMan.tokens.values[(int)MOLTokens.TokenType.SUM_RECHARGE]).ToString());
			}else
			{
				this.nextVipPayExplanLab.text = Util._("Already got max level");
			}
			// Pages start at the player's own level.
			this.pageLevel = yourCurrentVipLevel;
		}
		
		private void refreshVipPage(int vipLevel)
		{
			// The left arrow is hidden on page 1, so pages below 1 are never offered.
			if(vipLevel <= 1)
			{
				this.arrowLeftBtn.gameObject.SetActive(false);
			}else
			{
				this.arrowLeftBtn.gameObject.SetActive(true);
				this.vipPrevLevelLab.text = (vipLevel - 1).ToString();
			}
			//if at the max level page
			if(vipLevel >= 15 || vipLevel >= (yourCurrentVipLevel + 5)) //only 5 levels above your own can be viewed
			{
				this.arrowRightBtn.gameObject.SetActive(false);
			}else
			{
				this.arrowRightBtn.gameObject.SetActive(true);
				this.vipNextLevelLab.text = (vipLevel + 1).ToString();
			}
			// The become-VIP label shows only on pages above the player's current level, meaning
			// rewards not yet reached.
			if(vipLevel > yourCurrentVipLevel)
			{
			this.becomeToVipLab.gameObject.SetActive(true);	//view at what vip you can see
			}else
			{
			this.becomeToVipLab.gameObject.SetActive(false);	//view at what vip you can see
			}
			this.currentVipPageLab.text = vipLevel.ToString();//current page at what vip lv.
			this.vipLevelDescLab.text = Util.confMan.playerVipConf.getInfoByVip(vipLevel).desc;
		}
		
		private void onBtnCloseClicked( NGUIExtraControl sender )
		{	
			// The widget is destroyed before the recharge screen opens when the panel was opened
			// from recharge. A plain close only destroys it.
			if(this.isFromRecharge)
			{
				Util.nguiExtraMan.destroyWidget( this );
				Util.gameMan.tokens.gotoRecharge();
			}else
			{
				Util.nguiExtraMan.destroyWidget( this );
			}
		}//onBtnCloseClicked
		
		private void onBtnRechargeClicked( NGUIExtraControl sender )
		{	
			// This opens recharge first and then destroys the panel, the reverse of the close
			// path.
			Util.gameMan.tokens.gotoRecharge();
			Util.nguiExtraMan.destroyWidget( this );
		}//onBtnRechargeClicked
		
		private void onBtnArrowLeftClicked(NGUIExtraControl sender)
		{
			--this.pageLevel;
			// The page is clamped to 1, because swipes call this handler even when the left arrow
			// is hidden.
			if(this.pageLevel <= 1)
			{
				this.pageLevel = 1;
			}
			this.refreshVipPage(pageLevel);
		}
		private void onBtnArrowRightClicked(NGUIExtraControl sender)
		{
			++this.pageLevel;
			// The page is clamped only to 15, not to the five-level limit that hides the right
			// arrow.
			if(this.pageLevel >= 15)
			{
				this.pageLevel = 15;
			}
			this.refreshVipPage(this.pageLevel);	
		}
}//class VipPanel
