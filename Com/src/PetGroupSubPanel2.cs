/*
 * Builds a scrollable grid of pet group rows, each cloned from skillInfoTemplate and filled by
 * refreshSkillInfoContent with a title, a coloured status and a description. refreshSkillInfoGrid
 * shows every group of one pet type. refreshFormationTotalSkillInfo walks the pets in the player's
 * formation slots and shows only their active groups. Each rebuild first destroys the clones kept
 * in skillObjList, then asks the grid to reposition and resets the scroll view. Pet names in a
 * description are green when isPetOnFormation finds that pet type in a formation slot at quality 3
 * or more, and red otherwise.
 */
using System.Collections.Generic;
using Fenbemex.ExMethod.Collection;
using System;
using System.Text;
using System.Linq;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using MoeOfLegends;
using UnityEngine;

public sealed class PetGroupSubPanel2 : NGUIExtraSubWidget
{
	public PetPanel2	petPanel;
	public UILabel		normalAtkLab;
	public UILabel		normalAtkDescLab;
	public UILabel		specialAtkLab;
	public UILabel		specialAtkDescLab;
	public UILabel		bottomTipLab;
	public UnityEngine.GameObject skillInfoTemplate;
	public UIGrid 		grid;

	private	UIScrollView	scrollView;

	/// <summary>
	/// Holds the clones made by the last rebuild. They are destroyed and the list emptied at the
	/// start of each rebuild.
	/// </summary>
	private	List<GameObject> skillObjList = new List<GameObject>();
	
	/// <summary>
	/// Null when there is no parent panel, no icon chooser or no selection; refreshDisplay then
	/// does nothing.
	/// </summary>
	private InventoryInfo currInvInfo
	{
		get
		{
			if(petPanel == null) return null;
			
			if(petPanel.iconChoosePanel == null) return null;
			
			return petPanel.iconChoosePanel.currSelectedInv;
		}
	}
	
	/// <summary>
	/// Must run before refreshDisplay can show anything, because currInvInfo reads through the
	/// stored panel.
	/// </summary>
	public void init(PetPanel2 petPanel)
	{
		this.petPanel				= petPanel;
	}

	public void refreshDisplay()
	{
		if(currInvInfo == null) return;
		
		refreshSkillInfoGrid(currInvInfo.InvCode);
	}
	
	protected override void initialize()
	{
		base.initialize();
		
		if(bottomTipLab == null)
		{
			bottomTipLab		= this.getChildControl<UILabel>("lab_bottom_tip");
		}
		if(grid == null)
		{
			grid				= this.getChildControl<UIGrid>("grid");
		}
		if(scrollView	== null)
		{
			scrollView			= this.getChildControl<UIScrollView>("group_scroll_view");
		}
		
		bottomTipLab.text		= Util.@_("Activate group require: Rare Quality");
		
		// The template is never looked up by name, so it must be assigned in the inspector. It
		// stays hidden so only its clones appear in the grid.
		skillInfoTemplate.SetActive(false);
	}

	protected override void starting()
	{
		base.starting();
		// initialize runs again here. Its name lookups are skipped once the fields are set, while
		// the tip text and the template hiding are simply repeated.
		initialize();
		
		refreshDisplay();
	}

	protected override void terminate()
	{
		base.terminate();
	}
	
	public void refreshFormationTotalSkillInfo()
	{
		skillObjList.DestroyAndClear(m => m.transform);
		
		// Collects the inventory code of the pet in each occupied formation slot.
		var petList	= Util.gameMan.player.formationSlots
				.Where(m => m.UnitId != null)
				.ConvertAll(m => Util.gameMan.storage.findPetFromPID(m.UnitId).InvCode)
				.ToArray();
		
		foreach(var petCode in petList)
		{
			// A pet type with no group rows adds nothing to the summary.
			if(!Util.confMan.petGroupConf.getMultiPetIdMap().ContainsKey(MOLStorage.getPetType(petCode))) { continue; }
			
			var groupInfoList	= Util.confMan.petGroupConf.getInfoByPetId(MOLStorage.getPetType(petCode));
				
			// Groups are deduplicated by name, sorted by how many of petId1 to petId4 are set, and
			// walked in reverse, so larger groups come first.
			var distinctList	= groupInfoList.Distinct(m => m.name);
			
			distinctList = distinctList.OrderBy(groupInfo => 
			{
				var count		= 0;
				
				if(groupInfo.petId1 > 0) count++;
				if(groupInfo.petId2 > 0) count++;
				if(groupInfo.petId3 > 0) count++;
				if(groupInfo.petId4 > 0) count++;
				
				return count;
			});
			
			foreach(var petGroupInfo in distinctList.Reverse())
			{
				var descStrBuilder		= new StringBuilder();
				var thisGroupInvInfoList= new List<InvBaseConf.Info>();
				
				// Each member's info is looked up by code 71000000 + petId * 1000 + 1; for
				// example, petId 23 gives 71023001. Ids of zero or less are skipped, so a row
				// lists from zero to four pets.
				if(petGroupInfo.petId1 > 0) thisGroupInvInfoList.Add(Util.confMan.invBaseConf.getInfoById(71000000 + petGroupInfo.petId1 * 1000 + 1));
				if(petGroupInfo.petId2 > 0) thisGroupInvInfoList.Add(Util.confMan.invBaseConf.getInfoById(71000000 + petGroupInfo.petId2 * 1000 + 1));
				if(petGroupInfo.petId3 > 0) thisGroupInvInfoList.Add(Util.confMan.invBaseConf.getInfoById(71000000 + petGroupInfo.petId3 * 1000 + 1));
				if(petGroupInfo.petId4 > 0) thisGroupInvInfoList.Add(Util.confMan.invBaseConf.getInfoById(71000000 + petGroupInfo.petId4 * 1000 + 1));
				
				var isThisGroupCombine	= Util.gameMan.storage.isPetGroupActive(thisGroupInvInfoList, petCode);
				
				// Only in the formation summary does each description start with the owning pet's
				// name in green.
				descStrBuilder.AppendFormat("[43ff3e]{0}[-]", Util.confMan.invBaseConf.getInfoById(petCode).name);
				
				for (int i = 0, count = thisGroupInvInfoList.Count; i < count; i++)
                {
					var petInfo 	= thisGroupInvInfoList[i];
					if(i == 0)
					{
	                   descStrBuilder.AppendFormat(Util.@_("combine {0}"), new[] {isPetOnFormation(MOLStorage.getPetType(petInfo.id)) ? string.Format("[43ff3e]{0}[-]",
						                                        petInfo.name) : string.Format("[f65d42]{0}[-]",
						                                        petInfo.name)});
					}
					else
					{
						descStrBuilder.AppendFormat(Util.@_(", {0}"), new[] {isPetOnFormation(MOLStorage.getPetType(petInfo.id)) ? string.Format("[43ff3e]{0}[-]",
						                                        petInfo.name) : string.Format("[f65d42]{0}[-]",
						                                        petInfo.name)});
					}
                }
				descStrBuilder.Append(Util.@_("on the formation"));
				descStrBuilder.Append(petGroupInfo.desc);
				
				if(isThisGroupCombine)
				{
					// Only active groups become rows, and a title already present is skipped. A
					// group reached through several formation pets is therefore listed once.
					if(skillObjList.Any(m => m.transform.FindAllChild<UILabel>("lab_title").text == petGroupInfo.name))
					{
						continue;
					}
					else
					{
						var infoGo	= UnityEngine.Object.Instantiate(skillInfoTemplate) as GameObject;
						infoGo.SetActive(true);
						
						infoGo.transform.parent		= skillInfoTemplate.transform.parent;
						infoGo.transform.position	= skillInfoTemplate.transform.position;
						infoGo.transform.localScale	= skillInfoTemplate.transform.localScale;
						
						// Rows are named from the current list size, giving skillInfo0, skillInfo1
						// and so on in creation order.
						infoGo.name					= "skillInfo" + skillObjList.Count;
						
						skillObjList.Add(infoGo);
						
						refreshSkillInfoContent(infoGo, petGroupInfo.name, isThisGroupCombine, descStrBuilder.ToString());
					}
				}
			}
		}
		
		// Set only after all clones exist, so the grid lays out the complete set of new rows.
		grid.repositionNow			= true;

        scrollView.ResetPositionEx();
	}
	
	public void refreshSkillInfoGrid(int petCode)
	{
		skillObjList.DestroyAndClear(m => m.transform);
		
		// A pet type with no group rows shows an empty list.
		if(!Util.confMan.petGroupConf.getMultiPetIdMap().ContainsKey(MOLStorage.getPetType(petCode))) { return; }
		
		var groupInfoList	= Util.confMan.petGroupConf.getInfoByPetId(MOLStorage.getPetType(petCode));
		
		// Unlike the formation summary, every group is shown whether active or not. Groups are in
		// ascending member count, so the smallest come first, and rows are named by index.
		var distinctList	= groupInfoList.Distinct(m => m.name).ToList();
		
		distinctList = distinctList.OrderBy(groupInfo => 
		{
			var i		= 0;
			
			if(groupInfo.petId1 > 0) i++;
			if(groupInfo.petId2 > 0) i++;
			if(groupInfo.petId3 > 0) i++;
			if(groupInfo.petId4 > 0) i++;
			
			return i;
		}).ToList();
		
		var index	= 0;
		
		foreach(var petGroupInfo in distinctList)
		{
			var descStrBuilder		= new StringBuilder();
			var thisGroupInvInfoList= new List<InvBaseConf.Info>();
			
			if(petGroupInfo.petId1 > 0) thisGroupInvInfoList.Add(Util.confMan.invBaseConf.getInfoById(71000000 + petGroupInfo.petId1 * 1000 + 1));
			if(petGroupInfo.petId2 > 0) thisGroupInvInfoList.Add(Util.confMan.invBaseConf.getInfoById(71000000 + petGroupInfo.petId2 * 1000 + 1));
			if(petGroupInfo.petId3 > 0) thisGroupInvInfoList.Add(Util.confMan.invBaseConf.getInfoById(71000000 + petGroupInfo.petId3 * 1000 + 1));
			if(petGroupInfo.petId4 > 0) thisGroupInvInfoList.Add(Util.confMan.invBaseConf.getInfoById(71000000 + petGroupInfo.petId4 * 1000 + 1));
			
			// The status comes from the storage check. It is separate from the per-name colouring
			// below, which only looks at formation slots.
			var isThisGroupCombine	= Util.gameMan.storage.isPetGroupActive(thisGroupInvInfoList, petCode);
			
			for (int i = 0, count = thisGroupInvInfoList.Count; i < count; i++)
            {
				var petInfo 	= thisGroupInvInfoList[i];
				if(i == 0)
				{
                    // Suppose the format strings come back unchanged, A is on the formation and B
                    // is not. This yields "combine [43ff3e]A[-], [f65d42]B[-]on the formation"
                    // followed by the group's desc. The bracket tags are NGUI colour markup.
                    descStrBuilder.AppendFormat(Util.@_("combine {0}"), new[] {isPetOnFormation(MOLStorage.getPetType(petInfo.id)) ? string.Format("[43ff3e]{0}[-]",
					                                        petInfo.name) : string.Format("[f65d42]{0}[-]",
					                                        petInfo.name)});
				}
				else
				{
					descStrBuilder.AppendFormat(Util.@_(", {0}"), new[] {isPetOnFormation(MOLStorage.getPetType(petInfo.id)) ? string.Format("[43ff3e]{0}[-]",
					                                        petInfo.name) : string.Format("[f65d42]{0}[-]",
					                                        petInfo.name)});
				}
            }
			descStrBuilder.Append(Util.@_("on the formation"));
			descStrBuilder.Append(petGroupInfo.desc);
			
			var infoGo	= UnityEngine.Object.Instantiate(skillInfoTemplate) as GameObject;
			infoGo.SetActive(true);
			
			infoGo.transform.parent		= skillInfoTemplate.transform.parent;
			infoGo.transform.position	= skillInfoTemplate.transform.position;
			infoGo.transform.localScale	= skillInfoTemplate.transform.localScale;
			
			infoGo.name					= "skillInfo" + index;
			
			skillObjList.Add(infoGo);
			
			refreshSkillInfoContent(infoGo, petGroupInfo.name, isThisGroupCombine, descStrBuilder.ToString());
			
			index++;
		}
		
		grid.repositionNow			= true;

        scrollView.ResetPositionEx();
	}
	
	private void refreshSkillInfoContent(GameObject go, string title, bool isActive, string desc)
	{
		// Labels are found by name under the clone, so the template must keep children named
		// lab_title, lab_is_active and lab_desc.
		var lab_title			= this.getChildControl<UILabel>("lab_title", 0, go.transform);
		var lab_is_active		= this.getChildControl<UILabel>("lab_is_active", 0, go.transform);
		var lab_desc			= this.getChildControl<UILabel>("lab_desc", 0, go.transform);
		
		lab_title.text			= title;
		
		var str_is_active		= isActive ? string.Format("[43ff3e]({0})[-]", Util.@_("Active")) : string.Format("[f65d42]({0})[-]", Util.@_("Not Active"));
		
		lab_is_active.text		= str_is_active;
		
		lab_desc.text			= desc;
	}
	
	private SkillActionConf.Info getSkillActionConfInfo(int invCode, Func<MobHeroConf.Info, int> getId)
	{
		SkillActionConf.Info actionInfo		= null;
		// When the hero table has no row for the selected code, errors are logged and the lookup
		// below still runs with that code.
		if(!Util.confMan.mobHeroConf.getUniqueIdMap().ContainsKey(currInvInfo.InvCode))
		{
			Debug.LogError("Not find table! mob hero conf invCode:" + currInvInfo.InvCode);
			
			Debug.LogError("Not find table! mob hero conf invCode:" + currInvInfo);
		}
		var heroInfo						= Util.confMan.mobHeroConf.getInfoById(currInvInfo.InvCode);
		// The skill action row is keyed by the id that getId picks from the hero row, at level 1.
		// Null is returned when no such row exists.
		var joinKey							= new SkillActionConf.JoinKey(getId.Invoke(heroInfo),
		                                                                  1);
		if(Util.confMan.skillActionConf.getJoinMap().ContainsKey(joinKey))
		{
			actionInfo 						= Util.confMan.skillActionConf.getInfoByJoin(joinKey);
		}
		else
		{
			Debug.LogError("Not find table! skill action conf map id" + joinKey.id);
			Debug.LogError("Not find table! skill action conf map lv" + joinKey.level);
		}
		return actionInfo;
	}

	private bool isPetOnFormation(int petType)
	{
		for (int i = 0, count = Util.gameMan.player.formationSlots.Length; i < count; i++)
		{
			var slotInfo			= Util.gameMan.player.formationSlots[i];
			if(slotInfo == null || slotInfo.UnitId == null) continue;
			// A slot's unit matches an inventory item only when both the ClockSeqAndNode and the
			// Time parts of the id are equal.
			var petInvInfo		= Util.gameMan.storage.findInventory(MOLStorage.SlotType.PET, inv => inv.Id.ClockSeqAndNode == slotInfo.UnitId.ClockSeqAndNode && inv.Id.Time == slotInfo.UnitId.Time);
			
			// Returns true on the first slot whose pet has the given type at quality 3 or more.
			// Empty slots are skipped, and false means no slot qualifies.
			if(petInvInfo != null && MOLStorage.getPetType(petInvInfo.InvCode) == petType && MOLStorage.getPetQuality(petInvInfo.InvCode) >= 3) // 3 is rare pet
			{
				return true;
			}
		}
		
		return false;
	}
}
