/*
 * Shows the player's achievements in seven category tabs and lets each unclaimed, reached entry be
 * claimed. On start, the configured achievements are sorted into per-category arrays of groups,
 * and a progress request goes to the server. Each reply, tab change or claim ends in the
 * freshUpdateData coroutine, which waits one fixed step and then calls freshData. For every group,
 * freshData shows one row: the reached, unclaimed entry if there is one, otherwise the first
 * unfinished, unclaimed entry. Rows in itemList are reused by index, new rows are appended, and
 * surplus rows are trimmed from the tail by autoClearItems. The shared counters addItemCount and
 * addSumItemCount carry the per-group and per-category row counts between these methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MoeOfLegends;
using Org.ValvoLix.Roc;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

/// <summary>
/// 成就面板
/// </summary>
public sealed class AchievementPanel : NGUIExtraWidget
{
	/// <summary>
	/// Top-level tabs. Indexes 0, 2 and 3 open other widgets in onTabFunctionChanged. freshMarkFlag
	/// drives the marker on index 1, and checkMainQuestState hides index 3 when no main quest is
	/// left.
	/// </summary>
	public NGUIExtraTab					funcTab;
	public NGUIExtraButton				closeBtn;
	/// <summary>
	/// Category tabs. The selected index is the category number 0 to 6 passed to freshData,
	/// getClearItemsSumCount and autoClearItems, and freshMarkFlag indexes these tabs by the
	/// category digits of each id.
	/// </summary>
	public NGUIExtraTab					subFuncTab;
	/// <summary>
	/// Prefab row cloned by createItems. Each clone is parented to achievementGrid and kept in
	/// itemList.
	/// </summary>
	public AchievementItems				achievementItemTempalte;
	/// <summary>
	/// Parent of all rows. Reposition is called after rows are added or removed, so the layout
	/// follows itemList order.
	/// </summary>
	public UIGrid						achievementGrid;
	public UIScrollView					achievementListView;
	/// <summary>
	/// Tab changes start a refresh only while this sprite is inactive. onQuestAchievementResponse
	/// hides it, so tab-driven refreshes begin once the first progress reply has arrived.
	/// </summary>
	public UISprite						waitForFresh;
	/// <summary>
	/// Turned off and then on again in the claim handler, so the effect replays on every successful
	/// claim.
	/// </summary>
	public GameObject					rewardFx;	//特效

	//读取配置文件type分类之后的成就列表
	private List<QuestAchievementConf.Info>[] collectionList = new List<QuestAchievementConf.Info>[45];
	/// <summary>
	/// Each array slot holds one group of entries that shares a decoded code, and null slots mean
	/// no group. getAllAchievementFromConf fills at most the first four slots of any array, and
	/// every loop over these arrays skips null slots.
	/// </summary>
	private List<QuestAchievementConf.Info>[] trainingList = new List<QuestAchievementConf.Info>[45];
	private List<QuestAchievementConf.Info>[] gatherList = new List<QuestAchievementConf.Info>[45];
	private List<QuestAchievementConf.Info>[] strenghteningList = new List<QuestAchievementConf.Info>[45];
	private List<QuestAchievementConf.Info>[] dungeonList = new List<QuestAchievementConf.Info>[45];
	private List<QuestAchievementConf.Info>[] pvpList = new List<QuestAchievementConf.Info>[45];
	private List<QuestAchievementConf.Info>[] otherList = new List<QuestAchievementConf.Info>[45];

	//所有列表的集合
	private List<AchievementItems> itemList = new List<AchievementItems>();

	//已领过奖成就集合
	private Dictionary<int, int> dicItemList = new Dictionary<int, int>();

	//私有成员变量
	private Dictionary<int, QuestAchievementConf.Info> questConfAchievement = null;					//类型为成就
	/// <summary>
	/// freshData and freshMarkFlag replace this with a reference to
	/// Util.gameMan.quest.achievements, keyed by achievement id. Lookups here read the quest
	/// manager's live data.
	/// </summary>
	private Dictionary<int, QuestAchievementInfo> itemDicState = new Dictionary<int, QuestAchievementInfo>();		//当前成就的状态列表(counter、rewardTime)
	/// <summary>
	/// This counts rows placed for the current group. It is capped at 1, so each group shows one
	/// row.
	/// </summary>
	private int addItemCount = 0;
	/// <summary>
	/// This is the running row count for the whole category, and also the index of the next row to
	/// fill.
	/// </summary>
	private int addSumItemCount = 0;
	/// <summary>
	/// When true, each refresh resets the scroll view. A claim sets it false so the list keeps its
	/// position.
	/// </summary>
	private bool freshFlag = true;

	/// <summary>
	/// 检测主线是否结束，控制图标是否显示
	/// </summary>
	public void checkMainQuestState()
	{
		//已存活主线ID最小的任务
		int questId = Util.gameMan.quest.minMainQuestCode();
		
		// int.MaxValue from minMainQuestCode is treated as "no main quest left", so the tab is
		// hidden.
		QuestBaseConf.Info info = questId < int.MaxValue ? Util.confMan.questBaseConf.getInfoById(questId) : null;

		//BUG 4535: 临时功能界面的"主线"按钮在所有任务完成后应该消失
		if (info == null)
			funcTab.tabs[3].CachedGo.SetActive(false);
		else
			funcTab.tabs[3].CachedGo.SetActive(true);
		// This runs after the visibility change, so the tab layout closes the gap left by a hidden
		// tab.
		NGUIExtraExMethod.basedOnHideResetDisplay(funcTab);
	}

	/// <summary>
	/// Sorts the config, restores the tab markers from the quest manager's flags, clears the
	/// category markers, and asks the server for progress. Rows are built only when the reply
	/// arrives.
	/// </summary>
	protected override void starting()
    {
		base.starting();

        // This clears the quest push-complete flag each time the panel starts.
        Util.gameMan.quest.isPushComplete = false;

		// The config is sorted into categories before any server reply can arrive, because
		// freshData reads these arrays.
		getAllAchievementFromConf();

		//检查功能界面显示标记
		(Util.getChildBone(funcTab.tabs[0].CachedTr, "spr_mark", 0)).gameObject.SetActive(Util.gameMan.quest.canGetDailyQuestReward());
		(Util.getChildBone(funcTab.tabs[1].CachedTr, "spr_mark", 0)).gameObject.SetActive(Util.gameMan.quest.isAchievementCompleted);
		(Util.getChildBone(funcTab.tabs[2].CachedTr, "spr_mark", 0)).gameObject.SetActive(Util.gameMan.quest.canGetQuestReward(3));

		//检查子功能界面显示标记
		for (int i = 0, len = subFuncTab.tabs.Length; i < len; i++)
			(Util.getChildBone(subFuncTab.tabs[i].CachedTr, "spr_mark", 0)).gameObject.SetActive(false);

		//如果正在请求（成就)信息，则direct跳过
		if (Util.gameMan.isDoing(GameMan.DoingThing.ACHIEVEMENT_INFO))
			return;

		//获取所有成就条目
		QuestAchievementInfoRequest req = new QuestAchievementInfoRequest();
		// The reply is delivered to onQuestAchievementResponse, which initialize registers. That
		// handler starts the first list build.
		Util.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req, ThriftSerializerPool.getInstance().getSerializer<QuestAchievementInfoRequest>(null));
		// The busy flag lasts 5 seconds, or until onQuestAchievementResponse clears it.
		Util.gameMan.setDoing(GameMan.DoingThing.ACHIEVEMENT_INFO, 5f);
	}

	/// <summary>
	/// Only forwards to the base class. Closing this panel adds no cleanup of its own.
	/// </summary>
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

    internal override void fixedUpdate()
	{
		base.fixedUpdate();
	}




	#region 查询是否有【可领取的】成就
	/// <summary>
	/// Detections the tab show tips.【静态】函数
	/// </summary>
	/// <returns><c>true</c>, if tab show tips was detectioned, <c>false</c> otherwise.</returns>
	public static bool detectionTabShowTips()
	{
		return true;
	}
	#endregion

	#region 功能函数
	/// <summary>
	/// Gets all achievement from conf.id : 101 1000 01 01
	/// </summary>
	private void getAllAchievementFromConf()
	{
		// Keeps the id map because freshMarkFlag iterates it later, so this must run before any
		// mark refresh. The loop only appends to the category arrays and never clears them.
		questConfAchievement = Util.confMan.questAchievementConf.getUniqueIdMap();		//类型为成就

		//分类
		foreach (KeyValuePair<int, QuestAchievementConf.Info> kvp in questConfAchievement)
		{
			int achievementTypeCode = kvp.Value.id;
			// Integer division keeps the digits above the seventh. For example, 11304512 /
			// 10000000 = 1 is kept, and 21304512 / 10000000 = 2 is skipped.
			int serverType = achievementTypeCode / 10000000;

			if(serverType > 1) {
				continue;
			}

			int type = achievementTypeCode / 100000;
			// Two digits select the category. For example, 10304512 / 100000 = 103 and 103 % 100 =
			// 3. A result such as 13 matches no case below, so that entry is dropped.
			type = type %100;  //成就分类
			int ongoingSub = kvp.Value.id % 1000;
			// The hundreds digit of the last three digits: 10304512 % 1000 = 512, and 512 / 100 =
			// 5. It is always in 0 to 9, so it never spills into the condType part of code.
			ongoingSub = ongoingSub / 100;

			// condType and the sub digit are combined into one number for the slot switch. For
			// example, condType 3 with sub digit 2 gives 1000 + 30 + 2 = 1032. In category 3 that
			// code lands in strenghteningList[1].
			int code = 1000 + kvp.Value.condType * 10 + ongoingSub;

			// Each category accepts only its listed codes, and each code always maps to the same
			// slot. An entry whose code is not listed for its category never reaches any list, so
			// it is never shown.
			switch(type){
				case 0:
					switch(code)
					{
						case 1001:
							// The slot's list is created on the first entry that lands there.
							// Later entries with the same code append to it in the map's iteration
							// order.
							if(collectionList[0] == null) {
								collectionList[0] = new List<QuestAchievementConf.Info>();
								collectionList[0].Add(kvp.Value);
							}
							else {
								collectionList[0].Add(kvp.Value);
							}
						break;
						
						case 1002:
							if(collectionList[1] == null) {
								collectionList[1] = new List<QuestAchievementConf.Info>();
								collectionList[1].Add(kvp.Value);
							}
							else {
								collectionList[1].Add(kvp.Value);
							}
						break;
					}
				break;
				
				case 1:
					switch(code)
					{
						case 1011:
							if(trainingList[0] == null) {
								trainingList[0] = new List<QuestAchievementConf.Info>();
								trainingList[0].Add(kvp.Value);
							}
							else {
								trainingList[0].Add(kvp.Value);
							}
						break;
						
						case 1012:
							if(trainingList[1] == null) {
								trainingList[1] = new List<QuestAchievementConf.Info>();
								trainingList[1].Add(kvp.Value);
							}
							else {
								trainingList[1].Add(kvp.Value);
							}
						break;
						
						case 1013:
							if(trainingList[2] == null) {
								trainingList[2] = new List<QuestAchievementConf.Info>();
								trainingList[2].Add(kvp.Value);
							}
							else {
								trainingList[2].Add(kvp.Value);
							}
						break;

						case 1014:
							if(trainingList[3] == null) {
								trainingList[3] = new List<QuestAchievementConf.Info>();
								trainingList[3].Add(kvp.Value);
							}
							else {
								trainingList[3].Add(kvp.Value);
							}
						break;
					}
				break;
				
				case 2:
					switch(code)
					{
						case 1021:
							if(gatherList[0] == null) {
								gatherList[0] = new List<QuestAchievementConf.Info>();
								gatherList[0].Add(kvp.Value);
							}
							else {
								gatherList[0].Add(kvp.Value);
							}
						break;
						
						case 1022:
							if(gatherList[1] == null) {
								gatherList[1] = new List<QuestAchievementConf.Info>();
								gatherList[1].Add(kvp.Value);
							}
							else {
								gatherList[1].Add(kvp.Value);
							}
						break;
						
						case 1023:
							if(gatherList[2] == null) {
								gatherList[2] = new List<QuestAchievementConf.Info>();
								gatherList[2].Add(kvp.Value);
							}
							else {
								gatherList[2].Add(kvp.Value);
							}
						break;
							
						case 1024:
							if(gatherList[3] == null) {
								gatherList[3] = new List<QuestAchievementConf.Info>();
								gatherList[3].Add(kvp.Value);
							}
							else {
								gatherList[3].Add(kvp.Value);
							}
						break;
					}
				break;
				
				case 3:
					switch(code)
					{
						case 1031:
							if(strenghteningList[0] == null) {
								strenghteningList[0] = new List<QuestAchievementConf.Info>();
								strenghteningList[0].Add(kvp.Value);
							}
							else {
								strenghteningList[0].Add(kvp.Value);
							}
						break;
						
						case 1032:
							if(strenghteningList[1] == null) {
								strenghteningList[1] = new List<QuestAchievementConf.Info>();
								strenghteningList[1].Add(kvp.Value);
							}
							else {
								strenghteningList[1].Add(kvp.Value);
							}
						break;

						case 1033:
							if(strenghteningList[2] == null) {
								strenghteningList[2] = new List<QuestAchievementConf.Info>();
								strenghteningList[2].Add(kvp.Value);
							}
							else {
								strenghteningList[2].Add(kvp.Value);
							}
						break;
							
						case 1034:
							if(strenghteningList[3] == null) {
								strenghteningList[3] = new List<QuestAchievementConf.Info>();
								strenghteningList[3].Add(kvp.Value);
							}
							else {
								strenghteningList[3].Add(kvp.Value);
							}
						break;
					}
				break;

				case 4:
					switch(code)
					{
						case 1041:
							if(dungeonList[0] == null) {
								dungeonList[0] = new List<QuestAchievementConf.Info>();
								dungeonList[0].Add(kvp.Value);
							}
							else {
								dungeonList[0].Add(kvp.Value);
							}
						break;
						
						// Slot 1 of this category takes code 1052, which is condType 5 with sub
						// digit 2, while slot 0 takes 1041.
						case 1052:
							if(dungeonList[1] == null) {
								dungeonList[1] = new List<QuestAchievementConf.Info>();
								dungeonList[1].Add(kvp.Value);
							}
							else {
								dungeonList[1].Add(kvp.Value);
							}
						break;
					}
				break;
				
				case 5:
					switch(code)
					{
						// These three slots match only sub digit 0, with condType 6, 7 and 8
						// respectively.
						case 1060:
							if(pvpList[0] == null) {
								pvpList[0] = new List<QuestAchievementConf.Info>();
								pvpList[0].Add(kvp.Value);
							}
							else {
								pvpList[0].Add(kvp.Value);
							}
						break;
						
						case 1070:
							if(pvpList[1] == null) {
								pvpList[1] = new List<QuestAchievementConf.Info>();
								pvpList[1].Add(kvp.Value);
							}
							else {
								pvpList[1].Add(kvp.Value);
							}
						break;
						
						case 1080:
							if(pvpList[2] == null) {
								pvpList[2] = new List<QuestAchievementConf.Info>();
								pvpList[2].Add(kvp.Value);
							}
							else {
								pvpList[2].Add(kvp.Value);
							}
						break;
					}
					break;

				case 6:
					switch(code)
					{
						case 1090:
							if(otherList[0] == null) {
								otherList[0] = new List<QuestAchievementConf.Info>();
								otherList[0].Add(kvp.Value);
							}
							else {
								otherList[0].Add(kvp.Value);
							}
						break;
						
						case 1100:
							if(otherList[1] == null) {
								otherList[1] = new List<QuestAchievementConf.Info>();
								otherList[1].Add(kvp.Value);
							}
							else {
								otherList[1].Add(kvp.Value);
							}
						break;
						
						// Slot 2 of otherList, code 1110, is the group that freshData shows with
						// the level variant, which compares against condParam1.
						case 1110:
							if(otherList[2] == null) {
								otherList[2] = new List<QuestAchievementConf.Info>();
								otherList[2].Add(kvp.Value);
							}
							else {
								otherList[2].Add(kvp.Value);
							}
						break;
						
						// Code 1120 is matched but not stored, so those entries are dropped just
						// like unmatched ones.
						case 1120:
						break;
					}
				break;
			}
		}
	}

	/// <summary>
	/// Gets the item list count.
	/// 统计【可领区】条目数量
	/// </summary>
	/// <param name="conf">Conf.</param>
	private void getItemListCount(QuestAchievementConf.Info conf, bool isLevel = false)
	{
		// Counts whether this entry would give its group a row, without building anything. A row
		// is counted when the counter exactly equals the target and is unclaimed, or is below
		// target and unclaimed. Only the first hit per group counts, because addItemCount caps at
		// 1. Example: a group with entry A at 5/5 unclaimed and entry B at 2/8 adds 1, from A.
		// Entries missing from itemDicState add nothing.
		if(!isLevel) {
			if(itemDicState.ContainsKey(conf.id)) {
				//如果成就已达到
				if(itemDicState[conf.id].Counter == conf.count && itemDicState[conf.id].RewardTime == 0L) {
					if(addItemCount < 1) {
						addItemCount++;

						addSumItemCount++;
					}
				}  
				else {
					//发生的总数
				}
				
				// This check runs even after the one above succeeds, but by then addItemCount is
				// 1, so a group is never counted twice.
				if(itemDicState[conf.id].Counter < conf.count && itemDicState[conf.id].RewardTime == 0L  &&  addItemCount < 1) {
					addItemCount++;

					addSumItemCount++;
				}
			}
		}
		else {
			if(itemDicState.ContainsKey(conf.id)) {
				//如果成就已达到
				if(itemDicState[conf.id].Counter == conf.condParam1 && itemDicState[conf.id].RewardTime == 0L) {
					if(addItemCount < 1) {
						addItemCount++;
						
						addSumItemCount++;
					}
				}  
				else {
					//发生的总数
				}
				
				if(itemDicState[conf.id].Counter < conf.condParam1 && itemDicState[conf.id].RewardTime == 0L  &&  addItemCount < 1) {
					addItemCount++;
					
					addSumItemCount++;
				}
			}
		}
	}
	
	/// <summary>
	/// Gets the clear items sum count.
	/// 统计【所有区】条目列表的总数
	/// </summary>
	private void getClearItemsSumCount(int selectedType)
	{
		// Sets addSumItemCount to the number of groups in the category that will show a row.
		// autoClearItems uses it as the target row count. Example: training slot 0 has an
		// unclaimed entry and slot 1 is fully claimed, so the result is 1. Every case passes false
		// for isLevel, so all targets here are count.
		switch(selectedType){
			case 0:
				addSumItemCount = 0;
				for(int i = 0, iLen = collectionList.Length; i < iLen; i++)
				{
					if(collectionList[i] != null)
					{
						addItemCount = 0;  //reset每个分类发生的总数
						for(int j = 0, jLen = collectionList[i].Count; j < jLen; j++)
						{
							getItemListCount(collectionList[i][j], false);
						}
					}
				}
				break;
			
			case 1:
				addSumItemCount = 0;
				for(int i = 0, iLen = trainingList.Length; i < iLen; i++)
				{
					if(trainingList[i] != null)
					{
						addItemCount = 0;  //reset每个分类发生的总数
						for(int j = 0, jLen = trainingList[i].Count; j < jLen; j++)
						{
							getItemListCount(trainingList[i][j], false);
						}
					}
				}
				break;
			
			case 2:
				addSumItemCount = 0;
				for(int i = 0, iLen = gatherList.Length; i < iLen; i++)
				{
					if(gatherList[i] != null)
					{
						addItemCount = 0;  //reset每个分类发生的总数
						for(int j = 0, jLen = gatherList[i].Count; j < jLen; j++)
						{
							getItemListCount(gatherList[i][j], false);
						}
					}
				}
				break;
			
			case 3:
				addSumItemCount = 0;
				for(int i = 0, iLen = strenghteningList.Length; i < iLen; i++)
				{
					if(strenghteningList[i] != null)
					{
						addItemCount = 0;  //reset每个分类发生的总数
						for(int j = 0, jLen = strenghteningList[i].Count; j < jLen; j++)
						{
							getItemListCount(strenghteningList[i][j], false);
						}
					}
				}
				break;
			
			case 4:
				addSumItemCount = 0;
				for(int i = 0, iLen = dungeonList.Length; i < iLen; i++)
				{
					if(dungeonList[i] != null)
					{
						addItemCount = 0;  //reset每个分类发生的总数
						for(int j = 0, jLen = dungeonList[i].Count; j < jLen; j++)
						{
							getItemListCount(dungeonList[i][j], false);
						}
					}
				}
				break;
			
			case 5:
				addSumItemCount = 0;
				for(int i = 0, iLen = pvpList.Length; i < iLen; i++)
				{
					if(pvpList[i] != null)
					{
						addItemCount = 0;  //reset每个分类发生的总数
						for(int j = 0, jLen = pvpList[i].Count; j < jLen; j++)
						{
							getItemListCount(pvpList[i][j], false);
						}
					}
				}
				break;
			
			case 6:
				addSumItemCount = 0;
				for(int i = 0, iLen = otherList.Length; i < iLen; i++)
				{
					if(otherList[i] != null)
					{
						addItemCount = 0;  //reset每个分类发生的总数
						for(int j = 0, jLen = otherList[i].Count; j < jLen; j++)
						{
							getItemListCount(otherList[i][j], false);
						}
					}
				}
				break;
		}
	}


	/// <summary>
	/// Autoes the clear items.
	/// 自动删除条目【适配条目数量】
	/// </summary>
	/// <param name="selectedType">Selected type.</param>
	/// <param name="sumItems">Sum items.</param>
	private void autoClearItems(int selectedType, int sumItems)
	{
		// Destroys rows from the tail until itemList.Count equals sumItems. Example: 5 rows and
		// sumItems 3 give minusCount 2, so indexes 4 and then 3 are removed. Nothing is removed
		// when sumItems is at least the row count. The seven cases are identical, so selectedType
		// outside 0 to 6 skips trimming.
		int minusCount = 0;

		// This is fixed before the loop. Since removal runs from the tail, maxItemCount - a always
		// points at the current last row.
		int maxItemCount = itemList.Count - 1;

		if(itemList.Count > 0){
			switch(selectedType){
				case 0:
					minusCount = itemList.Count - sumItems;
					if(minusCount > 0){
						for(int a = 0; a < minusCount; a++){
							// The row is deactivated before it is destroyed. The existing note on
							// case 1 gives the reason: the wrap content could otherwise fire a
							// cached move on a row that is being removed.
							itemList[maxItemCount - a].gameObject.SetActive(false);
							
							AchievementItems temp = itemList[maxItemCount - a];
							itemList.RemoveAt(maxItemCount - a);
							
							GameObject.Destroy(temp.gameObject);
						}	
						
						// Relays out the remaining rows right away. freshData repositions again
						// after it refills them.
						achievementGrid.Reposition();
					}
					break;
				
				case 1:
					minusCount = itemList.Count - sumItems;
					if(minusCount > 0){
						for(int a = 0; a < minusCount; a++){
							itemList[maxItemCount - a].gameObject.SetActive(false);
							
							AchievementItems temp = itemList[maxItemCount - a];
							itemList.RemoveAt(maxItemCount - a);
							
							GameObject.Destroy(temp.gameObject);  //在已经设置为activeFalse的条件下销毁，移除的瞬间UnityWrapContent会调用缓存的OnMove，而此时绑定的唯一项已hideType的转换为level类型【数据刷新时机偏移】
						}
						
						achievementGrid.Reposition();
					}
					break;
				
				case 2:
					minusCount = itemList.Count - sumItems;
					if(minusCount > 0){
						for(int a = 0; a < minusCount; a++){
							itemList[maxItemCount - a].gameObject.SetActive(false);
							
							AchievementItems temp = itemList[maxItemCount - a];
							itemList.RemoveAt(maxItemCount - a);
							
							GameObject.Destroy(temp.gameObject);  
						}
						
						achievementGrid.Reposition();
					}
					break;
				
				case 3:
					minusCount = itemList.Count - sumItems;
					if(minusCount > 0){
						for(int a = 0; a < minusCount; a++){
							itemList[maxItemCount - a].gameObject.SetActive(false);
							
							AchievementItems temp = itemList[maxItemCount - a];
							itemList.RemoveAt(maxItemCount - a);
							
							GameObject.Destroy(temp.gameObject);  
						}
						
						achievementGrid.Reposition();
					}
					break;
				
				case 4:
					minusCount = itemList.Count - sumItems;
					if(minusCount > 0){
						for(int a = 0; a < minusCount; a++){
							itemList[maxItemCount - a].gameObject.SetActive(false);
							
							AchievementItems temp = itemList[maxItemCount - a];
							itemList.RemoveAt(maxItemCount - a);
							
							GameObject.Destroy(temp.gameObject);  
						}
						
						achievementGrid.Reposition();
					}
					break;
				
				case 5:
					minusCount = itemList.Count - sumItems;
					if(minusCount > 0){
						for(int a = 0; a < minusCount; a++){
							itemList[maxItemCount - a].gameObject.SetActive(false);
							
							AchievementItems temp = itemList[maxItemCount - a];
							itemList.RemoveAt(maxItemCount - a);
							
							GameObject.Destroy(temp.gameObject);  
						}
						
						achievementGrid.Reposition();
					}
					break;
				
				case 6:
					minusCount = itemList.Count - sumItems;
					if(minusCount > 0){
						for(int a = 0; a < minusCount; a++){
							itemList[maxItemCount - a].gameObject.SetActive(false);
							
							AchievementItems temp = itemList[maxItemCount - a];
							itemList.RemoveAt(maxItemCount - a);
							
							GameObject.Destroy(temp.gameObject);  
						}
						
						achievementGrid.Reposition();
					}
					break;
			}
		}

		//如果需要重置滚动条位置
		if(freshFlag){
			// A claim sets freshFlag false first, so the list keeps its scroll position. Tab
			// changes and progress replies set it true.
			achievementListView.ResetPosition();
		}
	}
	

	/// <summary>
	/// Creates the items.
	/// 创建条目
	/// </summary>
	/// <param name="selectedType">Selected type.</param>
	/// <param name="conf">Conf.</param>
	private void createItems(int selectedType, QuestAchievementConf.Info conf, bool isLevel = false)
	{

		// Builds a new row and appends it. Callers only create a row when the next index equals
		// itemList.Count, so the appended row lands at that index.
		AchievementItems achievementItems = Object.Instantiate(achievementItemTempalte) as AchievementItems;
		achievementItems.gameObject.SetActive(true);
		achievementItems.transform.parent = achievementGrid.transform;
		// The grid's Reposition call below sets the final position, so zero here is only a
		// starting value.
		achievementItems.transform.position = Vector3.zero;
		achievementItems.transform.localScale = Vector3.one;

		//设置条目信息
		achievementItems.setDesc(conf.desc);
		
		//可刷新条目(level)
		if(!isLevel) {
			// An entry with no server state shows 0 progress and a greyed button without the done
			// mark.
			if(itemDicState.ContainsKey(conf.id)) {
				// Button states: the button is active when the target is reached and unclaimed. A
				// positive RewardTime greys it and shows it as done. Otherwise it is greyed
				// without the done mark.
				if(itemDicState[conf.id].Counter >= conf.count && itemDicState[conf.id].RewardTime == 0L) {
					//启用按钮
					achievementItems.setActionBtnActive();
				}
				else if(itemDicState[conf.id].RewardTime > 0L) {
					//按钮灰化，显示已完成
					achievementItems.setActionBtnDisable(true);
				}
				else {
					//按钮灰化，不显示已完成
					achievementItems.setActionBtnDisable(false);
				}

				// A claimed entry shows a full bar, even if its counter is below target.
				if(itemDicState[conf.id].Counter < conf.count) { 
					if(itemDicState[conf.id].RewardTime <= 0L){
						achievementItems.setValue((int)(itemDicState[conf.id].Counter), conf.count);
					}
					else {
						achievementItems.setValue(conf.count, conf.count);
					}
				}
				else {   
					achievementItems.setValue(conf.count, conf.count);
				}
			}
			else {
				achievementItems.setValue(0, conf.count);
				
				//按钮灰化，不显示已完成
				achievementItems.setActionBtnDisable(false);
			}
		}
		//不可刷新条目(level)
		else {
			if(itemDicState.ContainsKey(conf.id)) {
				if(itemDicState[conf.id].Counter >= conf.condParam1 && itemDicState[conf.id].RewardTime == 0L) {
					//启用按钮
					achievementItems.setActionBtnActive();
				}
				else if(itemDicState[conf.id].RewardTime > 0L) {
					//按钮灰化，显示已完成
					achievementItems.setActionBtnDisable(true);
				}
				else {
					//按钮灰化，不显示已完成
					achievementItems.setActionBtnDisable(false);
				}
				
				if(itemDicState[conf.id].Counter < conf.condParam1) { 
					if(itemDicState[conf.id].RewardTime <= 0L){
						achievementItems.setValue((int)(itemDicState[conf.id].Counter), conf.condParam1);
					}
					else {
						achievementItems.setValue(conf.condParam1, conf.condParam1);
					}
				}
				else {   
					achievementItems.setValue(conf.condParam1, conf.condParam1);
				}
			}
			else {
				achievementItems.setValue(0, conf.condParam1);

				//按钮灰化，不显示已完成
				achievementItems.setActionBtnDisable(false);
			}
		}

		//确认是否是代币
		List<InvLootConf.Info> confL = Util.confMan.invLootConf.getInfoById(conf.lootId);
		// Only the first loot entry is checked. When its invId modulo 10 equals TokenType.EXP,
		// setToken gets false, otherwise true. An empty loot list would make confL[0] throw.
		if(confL[0].invId % 10 == (int)MOLTokens.TokenType.EXP){
			achievementItems.setToken(false, conf.lootId);
		}
		else {
			achievementItems.setToken(true, conf.lootId);
		}

		//设置条目绑定的成就id
		achievementItems.setAchievementCode(conf.id);

		//存条目到列表
		itemList.Add(achievementItems);

		// Repositions after every creation, so each new row is laid out before the next one is
		// placed.
		achievementGrid.Reposition();
	}

	/// <summary>
	/// Refreshs the items.
	/// 刷新条目
	/// </summary>
	/// <param name="conf">Conf.</param>
	private void refreshItems(int selectedType, int index, QuestAchievementConf.Info conf, bool isLevel = false)
	{
		//可刷新条目
		if(!isLevel) {
			// Rewrites an existing row at index with the same button and progress rules as
			// createItems, so a reused row looks like a freshly created one. It does not
			// reposition the grid, because freshData does that once at the end.
			if(index <= itemList.Count){

				// The row is reactivated because a reused row may have been hidden earlier.
				itemList[index].CachedGo.SetActive(true);

				//设置条目信息
				itemList[index].setDesc(conf.desc);

				if(itemDicState.ContainsKey(conf.id)) {
					if(itemDicState[conf.id].Counter >= conf.count  &&   itemDicState[conf.id].RewardTime == 0L) {
						//启用按钮
						itemList[index].setActionBtnActive();
					}
					else if(itemDicState[conf.id].RewardTime > 0L) {
						//按钮灰化，显示已完成
						itemList[index].setActionBtnDisable(true);
					}
					else {
						//按钮灰化，不显示已完成
						itemList[index].setActionBtnDisable(false);
					}
					
					if(itemDicState[conf.id].Counter < conf.count) { 
						if(itemDicState[conf.id].RewardTime <= 0L){
							itemList[index].setValue((int)(itemDicState[conf.id].Counter), conf.count);
						}
						else {
							itemList[index].setValue(conf.count, conf.count);
						}
					}
					else {   
						itemList[index].setValue(conf.count, conf.count);
					}
				}
				else {
					itemList[index].setValue(0, conf.count);
					
					//按钮灰化，不显示已完成
					itemList[index].setActionBtnDisable(false);
				}

				//确认是否是代币
				List<InvLootConf.Info> confL = Util.confMan.invLootConf.getInfoById(conf.lootId);
				if(confL[0].invId % 10 == (int)MOLTokens.TokenType.EXP){
					itemList[index].setToken(false, conf.lootId);
				}
				else {
					itemList[index].setToken(true, conf.lootId);
				}
				
				//设置条目绑定的成就id
				itemList[index].setAchievementCode(conf.id);
			}
		}
		//不可刷新条目
		else {
			if(index <= itemList.Count){
				
				itemList[index].CachedGo.SetActive(true);

				//设置条目信息
				itemList[index].setDesc(conf.desc);

				if(itemDicState.ContainsKey(conf.id)) {
					if(itemDicState[conf.id].Counter >= conf.condParam1 && itemDicState[conf.id].RewardTime == 0L) {
						//启用按钮
						itemList[index].setActionBtnActive();
					}
					else if(itemDicState[conf.id].RewardTime > 0L) {
						//按钮灰化，显示已完成
						itemList[index].setActionBtnDisable(true);
					}
					else {
						//按钮灰化，不显示已完成
						itemList[index].setActionBtnDisable(false);
					}
					
					if(itemDicState[conf.id].Counter < conf.condParam1) { 
						if(itemDicState[conf.id].RewardTime <= 0L){
							itemList[index].setValue((int)(itemDicState[conf.id].Counter), conf.condParam1);
						}
						else {
							itemList[index].setValue(conf.condParam1, conf.condParam1);
						}
					}
					else {   
						itemList[index].setValue(conf.condParam1, conf.condParam1);
					}
				}
				else {
					itemList[index].setValue(0, conf.condParam1);
					
					//按钮灰化，不显示已完成
					itemList[index].setActionBtnDisable(false);
				}
				
				//确认是否是代币
				List<InvLootConf.Info> confL = Util.confMan.invLootConf.getInfoById(conf.lootId);
				if(confL[0].invId % 10 == (int)MOLTokens.TokenType.EXP){
					itemList[index].setToken(false, conf.lootId);
				}
				else {
					itemList[index].setToken(true, conf.lootId);
				}
				
				//设置条目绑定的成就id
				itemList[index].setAchievementCode(conf.id);
			}
		}
	}


	/// <summary>
	/// 刷新功能界面和子界面的，成就是否有可领取成就标记
	/// Refreshs the mark flag.
	/// </summary>
	private void freshMarkFlag() {
		
		// Stays true until some entry is found reached and unclaimed. It then decides the
		// top-level achievement marker and the quest manager's flag.
		bool flag = true;
		
		// All markers are cleared first, because the loop below only ever turns them on.
		for(int i = 0, len = subFuncTab.tabs.Length; i < len; i++)
			(Util.getChildBone(subFuncTab.tabs[i].CachedTr, "spr_mark", 0)).gameObject.SetActive(false);
		
		// Iterates the whole config map, so markers cover every category, not just the one on
		// screen. questConfAchievement must already be set by getAllAchievementFromConf.
		foreach ( KeyValuePair<int, QuestAchievementConf.Info> kvp in questConfAchievement )
		{
			int achievementTypeCode = kvp.Value.id;
			int serverType = achievementTypeCode / 10000000;
			
			if(serverType > 1) {
				continue;
			}
			
			int type = achievementTypeCode / 100000;
			// This index selects a sub tab directly, so every category value 0 to 1 of the server
			// type must have a sub tab.
			type = type %100;
			
			// This also replaces the panel's state map, so later row building reads the same data.
			itemDicState = Util.gameMan.quest.achievements;
			
			// Entries with the PLAYER_LEVEL condition are checked against condParam1 instead of
			// count.
			if(kvp.Value.condType != (int)MOLQuest.AchievementConditionType.SUMMONER_LEVEL) {
				// Reached means a state entry exists, its counter is at least the target, and
				// RewardTime is still 0. Claiming sets RewardTime, which clears the marker on the
				// next pass.
				if(itemDicState.ContainsKey(kvp.Value.id) && itemDicState[kvp.Value.id].Counter >= kvp.Value.count && itemDicState[kvp.Value.id].RewardTime == 0L) {
					(Util.getChildBone(subFuncTab.tabs[type].CachedTr, "spr_mark", 0)).gameObject.SetActive(true);
					
					flag = false;
				}
			}
			else {
				if(itemDicState.ContainsKey(kvp.Value.id) && itemDicState[kvp.Value.id].Counter >= kvp.Value.condParam1 && itemDicState[kvp.Value.id].RewardTime == 0L) {
					(Util.getChildBone(subFuncTab.tabs[type].CachedTr, "spr_mark", 0)).gameObject.SetActive(true);
					
					flag = false;
				}
			}
		}
		
		// isAchievementCompleted is the same flag starting reads for the tab 1 marker, so it
		// carries the result across openings of the panel.
		if(flag) {
			Util.gameMan.quest.isAchievementCompleted = false;
			(Util.getChildBone(funcTab.tabs[1].CachedTr, "spr_mark", 0)).gameObject.SetActive(Util.gameMan.quest.isAchievementCompleted);
		}
		else {
			Util.gameMan.quest.isAchievementCompleted = true;
			(Util.getChildBone(funcTab.tabs[1].CachedTr, "spr_mark", 0)).gameObject.SetActive(Util.gameMan.quest.isAchievementCompleted);
		}

		// Tells the main screen's icon panel to recompute its own indicator from the updated flag.
		Util.gameMan.mainPanel.iconPanel.refreshActivityAvailable();
	}


	/// <summary>
	/// Autoes the create contain key item.
	/// 首先创建或刷新containKey的成就条目
	/// </summary>
	/// <param name="selectType">Select type.</param>
	/// <param name="conf">Conf.</param>
	private void autoCreateContainKeyItem(int selectType, int nIndex, QuestAchievementConf.Info conf, bool isLevel = false)
	{
		// First pass for a group: it places the group's reached, unclaimed entry at row nIndex.
		// nIndex is the caller's addSumItemCount, and every placement either reuses an index below
		// itemList.Count or appends at exactly that index. This keeps addSumItemCount no larger
		// than itemList.Count.
		if(!isLevel) {
			// The target is count for ordinary entries. For level entries (isLevel) the counter is
			// compared with condParam1 instead.
			if(itemDicState.ContainsKey(conf.id) && itemDicState[conf.id].Counter >= conf.count && itemDicState[conf.id].RewardTime == 0L) {
				// Once one row is placed for the group, the rest of the group's entries are
				// ignored, even if they are reached too.
				if(addItemCount < 1) {
					if(nIndex < itemList.Count)
					{
						refreshItems(selectType, nIndex, conf, false);
					}
					else
					{
						createItems(selectType, conf, false);
					}
					
					addItemCount++;
					
					addSumItemCount++;
				}
			}  
			else {
				//发生的总数
			}
		}
		else {
			// Level variant: the counter is compared with condParam1 and the bar's maximum is
			// condParam1.
			if(itemDicState.ContainsKey(conf.id) && itemDicState[conf.id].Counter >= conf.condParam1 && itemDicState[conf.id].RewardTime == 0L) {
				if(addItemCount < 1) {
					if(nIndex < itemList.Count)
					{
						refreshItems(selectType, nIndex, conf, true);
					}
					else
					{
						createItems(selectType, conf, true);
					}
					
					addItemCount++;
					
					addSumItemCount++;
				}
			}  
			else {
				//发生的总数
			}
		}
	}	


	/// <summary>
	/// Freshs the data.
	/// 这是重要的方法，用于创建(或刷新)条目
	/// </summary>
	/// <param name="selectedType">Selected type.</param>
	private void freshData(int selectedType)
	{
		// Rebuilds the current category's rows in group order. Each group gets its reached,
		// unclaimed entry from autoCreateContainKeyItem, or failing that its first unfinished,
		// unclaimed entry. A group where every entry is claimed shows no row. Example: entries A
		// claimed, B at 3/10 and C at 0/20 give a row for B. If A were 10/10 and unclaimed, A
		// would win instead.
		itemDicState = Util.gameMan.quest.achievements;

		// The markers are refreshed on every rebuild, so tab badges follow the latest server
		// state.
		freshMarkFlag();

		switch(selectedType)
		{
			case 0:
				// Starts at 0 so the rows are rewritten from the top. Row i always belongs to the
				// i-th group that shows a row.
				addSumItemCount = 0;
				for(int i = 0, len = collectionList.Length; i < len; i++)
				{
					// This is reset per group, because it caps each group at one row.
					addItemCount = 0;  //reset每个分类发生的总数

					if(collectionList[i] == null)
						continue;

					for(int j = 0, lenJ = collectionList[i].Count; j < lenJ; j++)
					{
						//首先创建或刷新containKey的成就条目
						autoCreateContainKeyItem(selectedType, addSumItemCount, collectionList[i][j], false);
					}

					//创建或刷新containNo_NoKey的成就条目
					int itemCount = itemList.Count;  //成就期望总条目数量
					for(int j = 0, lenJ = collectionList[i].Count; j < lenJ; j++)
					{
						// This indexes the state map directly, so every configured id in the list
						// must have a state entry from the server.
						if(addItemCount < 1 && itemDicState[collectionList[i][j].id].Counter < collectionList[i][j].count && itemDicState[collectionList[i][j].id].RewardTime == 0L)
						{
							// itemCount is taken after the first pass, so a row appended there
							// counts as existing. The next index is reused when it exists and
							// appended otherwise.
							if(addSumItemCount < itemCount)
							{
								refreshItems(selectedType, addSumItemCount, collectionList[i][j], false);
							}
							else
							{
								createItems(selectedType, collectionList[i][j], false);
							}

							addItemCount++;

							addSumItemCount++;
						}
					}
				}
				break;
				
			case 1:
				addSumItemCount = 0;
				for(int i = 0, len = trainingList.Length; i < len; i++)
				{
					addItemCount = 0;  //reset每个分类发生的总数

					if(trainingList[i] == null)
						continue;
				
					for(int j = 0, lenJ = trainingList[i].Count; j < lenJ; j++)
					{
						//首先创建或刷新containKey的成就条目
						autoCreateContainKeyItem(selectedType, addSumItemCount, trainingList[i][j], false);
					}

					//创建或刷新containNo_NoKey的成就条目
					int itemCount = itemList.Count;  //成就期望总条目数量
					for(int j = 0, lenJ = trainingList[i].Count; j < lenJ; j++)
					{
						if(addItemCount < 1 && itemDicState[trainingList[i][j].id].Counter < trainingList[i][j].count && itemDicState[trainingList[i][j].id].RewardTime == 0L)
						{
							if(addSumItemCount < itemCount)
							{
								refreshItems(selectedType, addSumItemCount, trainingList[i][j], false);
							}
							else
							{
								createItems(selectedType, trainingList[i][j], false);
							}

							addItemCount++;

							addSumItemCount++;
						}
					}
				}
				break;
				
			case 2:
				// Decodes the id by integer division. For example, 10203456 / 10000000 = 1. Any id
				// that gives 2 or more is skipped in this class.
				addSumItemCount = 0;
				for(int i = 0, len = gatherList.Length; i < len; i++)
				{
					addItemCount = 0;  //reset每个分类发生的总数

					if(gatherList[i] == null)
						continue;
				
					// This is the hundreds digit of the last three digits: 10203456 % 1000 = 456,
					// and 456 / 100 = 4.
					for(int j = 0, lenJ = gatherList[i].Count; j < lenJ; j++)
					{
						//首先创建或刷新containKey的成就条目
						autoCreateContainKeyItem(selectedType, addSumItemCount, gatherList[i][j], false);
					}

					//创建或刷新containNo_NoKey的成就条目
					int itemCount = itemList.Count;  //成就期望总条目数量
					for(int j = 0, lenJ = gatherList[i].Count; j < lenJ; j++)
					{
						if(addItemCount < 1 && itemDicState[gatherList[i][j].id].Counter < gatherList[i][j].count && itemDicState[gatherList[i][j].id].RewardTime == 0L)
						{
							if(addSumItemCount < itemCount)
							{
								refreshItems(selectedType, addSumItemCount, gatherList[i][j], false);
							}
							else
							{
								createItems(selectedType, gatherList[i][j], false);
							}

							addItemCount++;

							addSumItemCount++;
						}
					}
				}
				break;
				
			case 3:
				addSumItemCount = 0;
				for(int i = 0, len = strenghteningList.Length; i < len; i++)
				{
					addItemCount = 0;  //reset每个分类发生的总数

					if(strenghteningList[i] == null)
						continue;
				
					for(int j = 0, lenJ = strenghteningList[i].Count; j < lenJ; j++)
					{
						//首先创建或刷新containKey的成就条目
						autoCreateContainKeyItem(selectedType, addSumItemCount, strenghteningList[i][j], false);
					}

					//创建或刷新containNo_NoKey的成就条目
					int itemCount = itemList.Count;  //成就期望总条目数量
					for(int j = 0, lenJ = strenghteningList[i].Count; j < lenJ; j++)
					{
						if(addItemCount < 1 && itemDicState[strenghteningList[i][j].id].Counter < strenghteningList[i][j].count && itemDicState[strenghteningList[i][j].id].RewardTime == 0L)
						{
							if(addSumItemCount < itemCount)
							{
								refreshItems(selectedType, addSumItemCount, strenghteningList[i][j], false);
							}
							else
							{
								createItems(selectedType, strenghteningList[i][j], false);
							}
							
							addItemCount++;

							addSumItemCount++;
						}
					}
				}
				break;
				
			case 4:
				addSumItemCount = 0;
				for(int i = 0, len = dungeonList.Length; i < len; i++)
				{
					addItemCount = 0;  //reset每个分类发生的总数

					if(dungeonList[i] == null)
						continue;
				
					for(int j = 0, lenJ = dungeonList[i].Count; j < lenJ; j++)
					{
						//首先创建或刷新containKey的成就条目
						autoCreateContainKeyItem(selectedType, addSumItemCount, dungeonList[i][j], false);
					}

					//创建或刷新containNo_NoKey的成就条目
					int itemCount = itemList.Count;  //成就期望总条目数量
					for(int j = 0, lenJ = dungeonList[i].Count; j < lenJ; j++)
					{
						if(addItemCount < 1 && itemDicState[dungeonList[i][j].id].Counter < dungeonList[i][j].count && itemDicState[dungeonList[i][j].id].RewardTime == 0L)
						{
							if(addSumItemCount < itemCount)
							{
								refreshItems(selectedType, addSumItemCount, dungeonList[i][j], false);
							}
							else
							{
								createItems(selectedType, dungeonList[i][j], false);
							}

							addItemCount++;

							addSumItemCount++;
						}
					}
				}
				break;
				
			case 5:
				addSumItemCount = 0;
				for(int i = 0, len = pvpList.Length; i < len; i++)
				{
					addItemCount = 0;  //reset每个分类发生的总数

					if(pvpList[i] == null)
						continue;
				
					for(int j = 0, lenJ = pvpList[i].Count; j < lenJ; j++)
					{
						//首先创建或刷新containKey的成就条目
						autoCreateContainKeyItem(selectedType, addSumItemCount, pvpList[i][j], false);
					}

					//创建或刷新containNo_NoKey的成就条目
					int itemCount = itemList.Count;  //成就期望总条目数量
					for(int j = 0, lenJ = pvpList[i].Count; j < lenJ; j++)
					{
						if(addItemCount < 1 && itemDicState[pvpList[i][j].id].Counter < pvpList[i][j].count && itemDicState[pvpList[i][j].id].RewardTime == 0L)
						{
							if(addSumItemCount < itemCount)
							{
								refreshItems(selectedType, addSumItemCount, pvpList[i][j], false);
							}
							else
							{
								createItems(selectedType, pvpList[i][j], false);
							}

							addItemCount++;

							addSumItemCount++;
						}
					}
				}
				break;

			case 6:
				addSumItemCount = 0;
				for(int i = 0, len = otherList.Length; i < len; i++)
				{
					addItemCount = 0;  //reset每个分类发生的总数

					if(otherList[i] == null)
						continue;

					// Slot 2 of this category (code 1110) is compared against condParam1 instead
					// of count.
					if(i != 2)
					{
						for(int j = 0, lenJ = otherList[i].Count; j < lenJ; j++)
						{
							//首先创建或刷新containKey的成就条目
							autoCreateContainKeyItem(selectedType, addSumItemCount, otherList[i][j], false);
						}
						
						//创建或刷新containNo_NoKey的成就条目
						int itemCount = itemList.Count;  //成就期望总条目数量
						for(int j = 0, lenJ = otherList[i].Count; j < lenJ; j++)
						{
							if(addItemCount < 1 && itemDicState[otherList[i][j].id].Counter < otherList[i][j].count && itemDicState[otherList[i][j].id].RewardTime == 0L)
							{
								if(addSumItemCount < itemCount)
								{
									refreshItems(selectedType, addSumItemCount, otherList[i][j], false);
								}
								else
								{
									createItems(selectedType, otherList[i][j], false);
								}
								
								addItemCount++;
								
								addSumItemCount++;
							}
						}
					}
					else
					{
						for(int j = 0, lenJ = otherList[i].Count; j < lenJ; j++)
						{
							autoCreateContainKeyItem(selectedType, addSumItemCount, otherList[i][j], true);
						}
						
						//创建或刷新containNo_NoKey的成就条目
						int itemCount = itemList.Count;  //成就期望总条目数量
						for(int j = 0, lenJ = otherList[i].Count; j < lenJ; j++)
						{
							if(addItemCount < 1 && itemDicState[otherList[i][j].id].Counter < otherList[i][j].condParam1 && itemDicState[otherList[i][j].id].RewardTime == 0L)
							{
								if(addSumItemCount < itemCount)
								{
									refreshItems(selectedType, addSumItemCount, otherList[i][j], true);
								}
								else
								{
									createItems(selectedType, otherList[i][j], true);
								}
								
								addItemCount++;
								
								addSumItemCount++;
							}
						}
					}
				}
				break;
		}

		// This maps each shown achievement id to its row index, which the claim reply uses. It is
		// rebuilt after every refresh, because rows are reused for different ids.
		dicItemList.Clear();
		// freshData never deletes rows. Only autoClearItems shrinks itemList, and the tab and
		// claim handlers call it before the coroutine. Add throws if two rows carry the same id,
		// so every row must hold a distinct achievement.
		for(int i = 0, iLen = itemList.Count; i < iLen; i++){
			// Re-shows every row, including any that refreshItems did not touch in this pass.
			itemList[i].CachedGo.SetActive(true);
			dicItemList.Add(itemList[i].getAchievementCode(), i);
		}

		//必须在创建完条目做一次整体的重排
		achievementGrid.Reposition();

		//如果需要重置滚动条位置
		if(freshFlag){
			achievementListView.ResetPosition();
		}
	}
	#endregion




	#region 事件处理
	/// <summary>
	/// Raises the close button clicked event.
	/// </summary>
	/// <param name="sender">Sender.</param>
	private void onBtnCloseClicked(NGUIExtraControl sender)
	{	
		// The panel is destroyed rather than hidden, so terminate runs and the network callbacks
		// are removed.
		Util.nguiExtraMan.destroyWidget(this);
	}

	/// <summary>
	/// Raises the sub tab function changed event.
	/// </summary>
	/// <param name="oldTab">Old tab.</param>
	/// <param name="newTab">New tab.</param>
	private void onSubTabFunctionChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
		// Trims the rows to the new category's expected count first, then refills them after one
		// fixed step.
		int selectedType = subFuncTab.getTabIndex(newTab);

		getClearItemsSumCount(selectedType);		//获取指定类型的发生的总数

		autoClearItems(selectedType, addSumItemCount);	//自动删除条目【适配条目数量】

		// A tab switch always goes back to the top of the list.
		freshFlag = true;
		if(!waitForFresh.gameObject.activeSelf)
			StartCoroutine("freshUpdateData");	//自动刷新数据
	}	

	/// <summary>
	/// 频率较高的函数调用
	/// </summary>
	/// <returns>The update data.</returns>
	internal IEnumerator freshUpdateData()
	{
		// Waiting one fixed step lets the rows that autoClearItems destroyed actually be removed
		// before the list is rebuilt.
		yield return new WaitForFixedUpdate();
		
		// The tab index is read when the coroutine resumes, not when it starts. If the tab changes
		// within the step, the latest tab is shown.
		freshData(subFuncTab.selectedIndex);  //自动刷新数据
	}

	/// <summary>
	/// Raises the tab function changed event.
	/// 功能切换
	/// </summary>
	/// <param name="oldTab">Old tab.</param>
	/// <param name="newTab">New tab.</param>
	private void onTabFunctionChanged(NGUIExtraControl oldTab, NGUIExtraControl newTab)
	{
		// Index 1 has no case, so selecting it stays on this panel.
		int selectedType = funcTab.getTabIndex(newTab);        //被选中的功能类型
		switch(selectedType)
		{
		case 0:
			//显示每日任务widget
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_daily_check", "panel_daily_check", null, "FunctionWidget");
			break;
			
		case 2:
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_quest_wanted", "panel_quest_wanted", null, "FunctionWidget");
			break;
			
		case 3:
			Util.nguiExtraMan.showWidgetWithLoading("UI/panel_main_task_track", "panel_main_task_track", null, "FunctionWidget");
			break;
		}
		
		//为什么使用 old tab，而不是 new tab 判断是否播放？
		if (oldTab != null)
		{
			// The sound plays only when a previous tab is given. The clip is loaded from Resources
			// on each change.
			AudioClip clip = Resources.Load("Audio/paging", typeof(AudioClip)) as AudioClip;
			NGUITools.PlaySound(clip);
		}
	}
	#endregion





	#region 网络
	/// <summary>
	/// Tab events and network callbacks are wired here and removed in terminate, so the handlers
	/// live exactly as long as the widget.
	/// </summary>
	protected override void initialize()
	{
		base.initialize();
		funcTab.onTabChangeE += onTabFunctionChanged;
		subFuncTab.onTabChangeE += onSubTabFunctionChanged;
		registerNetworkMessage();
	}

	protected override void terminate()
	{
		unregisterNetworkMessage();
		base.terminate();
	}

	private void registerNetworkMessage()
	{
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_ACHIEVEMENT_INFO_RES, this.onQuestAchievementResponse, ThriftSerializerPool.getInstance().getSerializer<QuestAchievementInfoResponse>().deserialize);
		Util.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_ACHIEVEMENT_GET_REWARD_RES, this.onQuestAchievementGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<QuestAchievementGetRewardResponse>().deserialize);
	}

	private void unregisterNetworkMessage()
	{
		// By teardown the game manager or its message manager may already be gone. In that case
		// there is nothing to remove.
		if (Util.gameMan == null || Util.gameMan.msgMan == null)
		{
			return;
		}
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_ACHIEVEMENT_INFO_RES, this.onQuestAchievementResponse, ThriftSerializerPool.getInstance().getSerializer<QuestAchievementInfoResponse>().deserialize, true);
		Util.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.QUEST_ACHIEVEMENT_GET_REWARD_RES, this.onQuestAchievementGetRewardResponse, ThriftSerializerPool.getInstance().getSerializer<QuestAchievementGetRewardResponse>().deserialize, true);
	}

	/// <summary>
	/// Handles the progress reply. It only acts when the reply parsed and reports SUCCESS. Any
	/// other error code is dropped without logging, and the busy flag set in starting stays until
	/// it expires.
	/// </summary>
	internal bool onQuestAchievementResponse(byte majorId, int minorId, object msg)
	{
		// A message that is not a QuestAchievementInfoResponse is logged as an error and still
		// consumed.
		QuestAchievementInfoResponse message = msg as QuestAchievementInfoResponse;
		if (message != null)
		{
			if (message.ErrorCode == QuestAchievementInfoErrorCode.OK)
			{
				//收到成就信息，显示
				Util.gameMan.clearDoing(GameMan.DoingThing.ACHIEVEMENT_INFO);

				// Hiding this sprite lets later sub tab changes start their own refreshes.
				waitForFresh.gameObject.SetActive(false);

				freshFlag = true;

				// Started by name, with freshFlag true, so the list returns to the top once the
				// data arrives.
				StartCoroutine("freshUpdateData");
			}
		}
		else
		{
			Debug.LogError("Receive an interrupted QuestAchievementResponse message.");
		}
		// Returning true stops this message from being passed on to other handlers.
		return true;  //返回true不再传递
	}
	
	/// <summary>
	/// Handles the claim reply. The claimed row is greyed in place first. Then the visible count is
	/// recomputed, surplus rows are trimmed, and the list is refilled on the next fixed step.
	/// </summary>
	internal bool onQuestAchievementGetRewardResponse(byte majorId, int minorId, object msg)
	{
		QuestAchievementGetRewardResponse message = msg as QuestAchievementGetRewardResponse;
		if (message != null)
		{
			if (message.ErrorCode == QuestAchievementGetRewardErrorCode.OK)
			{
				// Clears the busy flag for claims, which is separate from the ACHIEVEMENT_INFO
				// flag used by starting.
				Util.gameMan.clearDoing(GameMan.DoingThing.ACHIEVEMENT_GET_REWARD);

				// The category is taken from the same digits getAllAchievementFromConf uses: for
				// example, 10203456 / 100000 = 102, and 102 % 100 = 2.
				int achievementCode = (int)(message.AchievementCode);
				int type = achievementCode / 100000;
				type = type %100;

				//状态标记
				freshMarkFlag();

				//播放一次领取常规任务奖励的动效
				rewardFx.SetActive(false);
				rewardFx.SetActive(true);

				// All seven cases do the same thing. A category outside 0 to 6 skips the in-place
				// update but still runs the recount and refresh below.
				switch(type) {
					case 0:
						// Only the category on screen has rows in itemList. The row index comes
						// from dicItemList, which the last freshData call filled.
						if(type == subFuncTab.selectedIndex){
							// dicItemList must contain the claimed id, or the lookup throws. The
							// check above ensures this runs only for the category on screen.
							itemList[dicItemList[achievementCode]].setActionBtnDisable(true);
							// This shows the row as full and claimed straight away, before the
							// coroutine rebuilds the list.
							itemList[dicItemList[achievementCode]].setValue(itemList[dicItemList[achievementCode]].getAchievementMaxValue(), itemList[dicItemList[achievementCode]].getAchievementMaxValue());	 //不刷新，到UI框架的ResetPosition再刷新
						}
						break;
					
					case 1:
						if(type == subFuncTab.selectedIndex){
							itemList[dicItemList[achievementCode]].setActionBtnDisable(true);
							itemList[dicItemList[achievementCode]].setValue(itemList[dicItemList[achievementCode]].getAchievementMaxValue(), itemList[dicItemList[achievementCode]].getAchievementMaxValue());	 //不刷新，到UI框架的ResetPosition再刷新
						}
						break;
					
					case 2:
						if(type == subFuncTab.selectedIndex){
							itemList[dicItemList[achievementCode]].setActionBtnDisable(true);
							itemList[dicItemList[achievementCode]].setValue(itemList[dicItemList[achievementCode]].getAchievementMaxValue(), itemList[dicItemList[achievementCode]].getAchievementMaxValue());	 //不刷新，到UI框架的ResetPosition再刷新
						}
						break;
					
					case 3:
						if(type == subFuncTab.selectedIndex){
							itemList[dicItemList[achievementCode]].setActionBtnDisable(true);
							itemList[dicItemList[achievementCode]].setValue(itemList[dicItemList[achievementCode]].getAchievementMaxValue(), itemList[dicItemList[achievementCode]].getAchievementMaxValue());	 //不刷新，到UI框架的ResetPosition再刷新
						}
						break;
					
					case 4:
						if(type == subFuncTab.selectedIndex){
							itemList[dicItemList[achievementCode]].setActionBtnDisable(true);
							itemList[dicItemList[achievementCode]].setValue(itemList[dicItemList[achievementCode]].getAchievementMaxValue(), itemList[dicItemList[achievementCode]].getAchievementMaxValue());	 //不刷新，到UI框架的ResetPosition再刷新
						}
						break;
					
					case 5:
						if(type == subFuncTab.selectedIndex){
							itemList[dicItemList[achievementCode]].setActionBtnDisable(true);
							itemList[dicItemList[achievementCode]].setValue(itemList[dicItemList[achievementCode]].getAchievementMaxValue(), itemList[dicItemList[achievementCode]].getAchievementMaxValue());	 //不刷新，到UI框架的ResetPosition再刷新
						}
						break;
					
					case 6:
						if(type == subFuncTab.selectedIndex){
							itemList[dicItemList[achievementCode]].setActionBtnDisable(true);
							itemList[dicItemList[achievementCode]].setValue(itemList[dicItemList[achievementCode]].getAchievementMaxValue(), itemList[dicItemList[achievementCode]].getAchievementMaxValue());	 //不刷新，到UI框架的ResetPosition再刷新
						}
						break;
				}

				//统计可显示的总数
				getClearItemsSumCount(subFuncTab.selectedIndex);

				//重新刷新ID列表
				freshFlag = false;

				//自动删除条目【适配条目数量】
				autoClearItems(subFuncTab.selectedIndex, addSumItemCount);

				//重新刷新item数据
				StartCoroutine("freshUpdateData");
			}
		}
		else
		{
			Debug.LogError("Receive an interrupted QuestAchievementGetRewardResponse message.");
		}
		// Returning true consumes the message even when it failed to parse or reported an error.
		return true;  //返回true不再传递
	}
	#endregion
}
