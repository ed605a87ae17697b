/*
 * Shows one activity's title, time range and description, and builds one item row per sub-activity
 * inside a scroll view. initialize first finds any unassigned label, template or scroll view by
 * child name, hides the template and builds the item list from it, so it must run before setup.
 * setup then creates the rows in SubId order and stacks them vertically. Each row's own setup sets
 * the height of its spr_bg1 sprite, and the layout here reads that height to place the next row,
 * so rows must be set up before the layout runs.
 */
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Fenbemex.ExMethod;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;
using MoeOfLegends;
using UnityEngine;

public sealed class DynamicActivityPanel : NGUIExtraWidget
{
	public  UILabel                              timeLab;
	public  UILabel                              descLab;
	public  UILabel                              titleLab;
	public  UIScrollView                         scrollView;
	public  DynamicActivityPanelItem             dynamicActivityPanelTemplate;
	
	private InstantiateList<DynamicActivityPanelItem> dynamicActivityPanelItemList;
	private ActivityInfo                              activityInfo;
	
	public DynamicActivityPanel() : base()
	{
	}
	
	public void setup(ActivityInfo activityInfo)
	{
		this.activityInfo = activityInfo;
		titleLab.text     = this.activityInfo.Name;
		
		// A zero in either timestamp means there is no range to show, so the label is cleared; for
		// example BeginTime 1700000000000 with EndTime 0 gives an empty label.
		if(this.activityInfo.BeginTime == 0 || this.activityInfo.EndTime == 0) {
			timeLab.text = string.Empty;
		} else {
			var beginTime = Util.unixTimeInMillisToDateTime(this.activityInfo.BeginTime);
			var endTime   = Util.unixTimeInMillisToDateTime(this.activityInfo.EndTime);
			timeLab.text  = string.Format("{0}{1:yyyy-MM-dd HH:mm} ~ {2:yyyy-MM-dd HH:mm}", Util._("Time: "), beginTime, endTime);
		}
		
		descLab.text      = this.activityInfo.Desc;
		
		if(this.activityInfo.SubActivities != null) {
			dynamicActivityPanelItemList.BeginCreateBlock();
			// The subtracting comparator sorts ascending by SubId, so SubIds 3, 1, 2 become rows
			// 1, 2, 3 from top to bottom.
			foreach(var subActivityInfo in this.activityInfo.SubActivities.BaseSort((l, r) => l.SubId - r.SubId).ToArray()) {
				var dynamicActivityPanelItem = dynamicActivityPanelItemList.Create();
				dynamicActivityPanelItem.setup(this.activityInfo.Id, subActivityInfo);
			}
			dynamicActivityPanelItemList.EndCreateBlock();
			// The first row sits at (-183, 78). Each next row is offset downward by the current
			// row's spr_bg1 height plus 10, so a row whose background is 200 high puts the next
			// row 210 units lower.
			dynamicActivityPanelItemList.PositionGridSort(new GridSortOperation<DynamicActivityPanelItem> {
				                                              hOrVAxis         = 1,
				                                              oriPos           = new Vector2(-183f, 78f),
				                                              otherSideNum     = 1,
				                                              otherSpacingCond = (curr, next) => {
					int currBg1Height = curr.transform.FindAllChild<UISprite>("spr_bg1").height;
					return new Vector2(0, -(currBg1Height + 10));
				}
			                                              });
			// Repositioning the rows changes the content bounds, so the scroll view is reset
			// afterwards to fit the new content.
			scrollView.ResetPosition();
		}
	}
	
	protected override void initialize()
	{
		base.initialize();
		// Inspector assignments take priority, and lookup by child name is only the fallback.
		if(this.descLab == null) {
			this.descLab = this.transform.FindAllChild<UILabel>("lab_activity_desc");
		}
		
		if(this.timeLab == null) {
			this.timeLab = this.transform.FindAllChild<UILabel>("lab_activity_time");
		}
		
		if(this.titleLab == null) {
			this.titleLab = this.transform.FindAllChild<UILabel>("lab_activity_name");
		}
		
		if(this.dynamicActivityPanelTemplate == null) {
			this.dynamicActivityPanelTemplate = this.transform.FindAllChild<DynamicActivityPanelItem>("sub_activity_template");
		}
		
		// The template is dereferenced without a null check, so it must exist either as an
		// assignment or as the child "sub_activity_template".
		this.dynamicActivityPanelTemplate.CachedGo.SetActive(false);
		if(this.scrollView == null) {
			this.scrollView = this.transform.FindAllChild<UIScrollView>("sub_activity");
		}

		// The list clones the hidden template for every row that setup creates.
		this.dynamicActivityPanelItemList = new InstantiateList<DynamicActivityPanelItem>(this.dynamicActivityPanelTemplate, -1);
	}
	
	protected override void starting()
	{
		base.starting();
	}
	
	protected override void terminate()
	{
	}
	
	/// <summary>
	/// Closing destroys this whole panel through the widget manager.
	/// </summary>
	private void onBtnCloseClicked(NGUIExtraControl sender)
	{
		Util.nguiExtraMan.destroyWidget(this);
	}
}
