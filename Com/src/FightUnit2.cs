/*
 * Drives one combatant in a turn-based fight. It holds the combatant's HP, MP, team and config
 * data, and it relays state to a PlayMaker FSM that plays the movement and death animations. The
 * fight scene calls setup first, which resolves hero and skill configs, places the unit and primes
 * the FSM. Once the avatar arrives, onAvatarLoaded adopts it and sends the entry event. On each
 * turn, doAction picks a trigger, special or normal skill for the sibling skill manager, and
 * doEndAction closes the turn and asks the scene's round manager to advance.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MoeOfLegends;
using Pathfinding;
using PathologicalGames;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public class FightUnit2 : MonoBehaviour
{
#region defines
	/// <summary>
	/// RED and BLUE decide which side of the scene's paired data each team property reads.
	/// </summary>
	public enum TeamFlag
	{
		RED = 0,BLUE,
	}
#endregion
	
#region variables
	/// <summary>
	/// Sibling components fetched in Awake. They are assumed to be on the same GameObject, since
	/// none of the later calls check for null.
	/// </summary>
	protected FightUnitResourceLoader resLoader = null;

	protected FightUnitBuffMan buffMan = null;

	protected FightUnitSkillMan skillMan = null;

	protected FightScene2 fightScene = null;

	protected Fighter2 fighter = null;
	
	/// <summary>
	/// The default of 1 for HP and MaxHP, together with MaxMP = 1, keeps the HP and MP ratio
	/// divisions defined until setup copies real values.
	/// </summary>
	public TeamFlag Team = TeamFlag.RED;
	
	public int MP = 0;
	
	public int                          OriginalSlot = -1;

	public long                         HP = 1L;

	public long                         MaxHP = 1L;

	public int                          MaxMP = 1;

	/// <summary>
	/// Blocks CanDoAction while it is true.
	/// </summary>
	public bool                         IsFormatting = false;
	
	/// <summary>
	/// Lets a unit owned by the local player still auto-cast its special skill in doAction.
	/// </summary>
	public bool                         IsNeedCastSpecialSkill = false;

	public bool                         IsSummoned = false;

	protected Transform                 cachedTr = null;
	
	protected GameObject                cachedGo = null;

	protected PlayMakerObject           playMakerObj = null;

	protected Transform					dummyTr = null;
	
	/// <summary>
	/// The resting pose taken from the dummy in setup and handed to the FSM. It is not the spawn
	/// position, which is offset.
	/// </summary>
	protected Vector3                   origPosition;
	
	protected Quaternion                origRotation;
	
	protected MobHeroConf.Info          mobHeroInfo = null;

	protected MobResourceConf.Info      mobResInfo = null;

	protected InvBaseConf.Info          invBaseInfo = null;
	
	protected SkillActionConf.Info      normalSkillActInfo = null;
	
	protected SkillActionConf.Info      specialSkillActInfo = null;
	
	/// <summary>
	/// The three slots line up by index with triggerSkill1..3 on the hero config and with
	/// randomSkillResInfo. A null entry means that slot has no skill or passive skills are off.
	/// </summary>
	protected readonly SkillActionConf.Info[]    randomSkillActInfo = { null, null, null };
	
	protected SkillResourceConf.Info    normalSkillResInfo = null;
	
	protected SkillResourceConf.Info    specialSkillResInfo = null;
	
	protected readonly SkillResourceConf.Info[]  randomSkillResInfo = { null, null, null };

	protected MOLMob mob = null;
	
	protected Transform                 leftHandTr = null;
	
	protected Transform                 rightHandTr = null;
	
	protected Transform                 hitTr = null;
	
	protected Transform                 nameTr = null;
	
	protected NamePanel                 namePanel = null;
	
	/// <summary>
	/// Counts ordinary and parry damage popups so their alternate flag flips each time.
	/// </summary>
	protected int                       numFXIndex = 0;
#endregion

#region properties
	public FightUnitResourceLoader ResLoader
	{
		get { return resLoader; }
	}
	
	public FightUnitBuffMan BuffMan
	{
		get { return buffMan; }
	}
	
	public FightUnitSkillMan SkillMan
	{
		get { return skillMan; }
	}
	
	public FightScene2 FightScene
	{
		get { return fightScene; }
	}
	
	public Fighter2 FighterInfo
	{
		get { return fighter; }
	}
	
	/// <summary>
	/// Writes through to the fighter data, so OriginalSlot keeps the value seen in setup even after
	/// the slot changes.
	/// </summary>
	public int Slot
	{
		get { return fighter.SlotIndex; }
		set { fighter.SlotIndex = value; }
	}

	/// <summary>
	/// Reads the FSM's own "isInitialized" flag, so it is only valid after initializePlayMaker has
	/// assigned playMakerObj.
	/// </summary>
	public bool IsResourceLoaded
	{
		get { return playMakerObj.PlayMakerFSM.Fsm.GetFsmBool("isInitialized").Value; }
	}

	/// <summary>
	/// Lazily caches the component lookups on first access.
	/// </summary>
	public Transform CachedTr
	{
		get
		{
			if (null == cachedTr)
			{
				cachedTr = transform;
			}
			
			return cachedTr;
		}
	}
	
	public GameObject CachedGo
	{
		get
		{
			if (null == cachedGo)
			{
				cachedGo = gameObject;
			}
			
			return cachedGo;
		}
	}

	public PlayMakerObject PlayMakerObj
	{
		get { return playMakerObj; }
	}
	
	public Transform DummyTr
	{
		get { return dummyTr; }
		set { dummyTr = value; }
	}
	
	public Vector3 OriginalPosition
	{
		get { return origPosition; }
		set { origPosition = value; }
	}
	
	public Quaternion OriginalRotation
	{
		get { return origRotation; }
		set { origRotation = value; }
	}
	
	public MobHeroConf.Info MobHeroInfo
	{
		get { return mobHeroInfo; }
	}

	public MobResourceConf.Info MobResInfo
	{
		get { return mobResInfo; }
	}

	public InvBaseConf.Info InvBaseInfo
	{
		get { return invBaseInfo; }
	}
	
	public SkillActionConf.Info NormalSkillActInfo
	{
		get { return normalSkillActInfo; }
	}
	
	public SkillActionConf.Info SpecialSkillActInfo
	{
		get { return specialSkillActInfo; }
	}
	
	public SkillActionConf.Info[] RandomSkillActInfo
	{
		get { return randomSkillActInfo; }
	}
	
	public SkillResourceConf.Info NormalSkillResInfo
	{
		get { return normalSkillResInfo; }
	}
	
	public SkillResourceConf.Info SpecialSkillResInfo
	{
		get { return specialSkillResInfo; }
	}
	
	public SkillResourceConf.Info[] RandomSkillResInfo
	{
		get { return randomSkillResInfo; }
	}

	/// <summary>
	/// This property and the ones below resolve "self" and "enemy" by swapping the scene's red and
	/// blue members on Team.
	/// </summary>
	public Transform SelfCenterTr
	{
		get { return Team == TeamFlag.RED ? fightScene.RedCenterTr : fightScene.BlueCenterTr; }
	}
	
	public Transform EnemyCenterTr
	{
		get { return Team == TeamFlag.RED ? fightScene.BlueCenterTr : fightScene.RedCenterTr; }
	}

	public Transform[] SelfDeadFlyTr
	{
		get { return fightScene.getDeadFlyTrs(Team); }
	}

	public FightUnit2[,] SelfTeam
	{
		get { return Team == TeamFlag.RED ? fightScene.RedTeam : fightScene.BlueTeam; }
	}
	
	public FightUnit2[,] EnemyTeam
	{
		get { return Team == TeamFlag.RED ? fightScene.BlueTeam : fightScene.RedTeam; }
	}
	
	public int SelfTeamWaveIndex
	{
		get { return Team == TeamFlag.RED ? fightScene.RedTeamWaveIndex : fightScene.BlueTeamWaveIndex; }
	}
	
	public int EnemyTeamWaveIndex
	{
		get { return Team == TeamFlag.RED ? fightScene.BlueTeamWaveIndex : fightScene.RedTeamWaveIndex; }
	}

	public MOLMob Mob
	{
		get { return mob; }
		set { mob = value; }
	}
	
	public Transform LeftHandTr
	{
		get { return leftHandTr; }
	}
	
	public Transform RightHandTr
	{
		get { return rightHandTr; }
	}
	
	public Transform HitTr
	{
		get { return hitTr; }
	}
	
	public Transform NameTr
	{
		get { return nameTr; }
	}
	
	public NamePanel NamePanel
	{
		get { return namePanel; }
	}
	
	public bool CanDoAction
	{
		// A dead unit counts as ready without being idle, so a dead unit does not stall the check.
		// Formatting always blocks, and the skill manager must also agree.
		get { return !IsFormatting && ( ( HP <= 0 ) || ( playMakerObj.PlayMakerFSM.Fsm.ActiveStateName == "idle" ) ) && skillMan.CanDoAction; }
	}
	
	public bool IsIdle
	{
		get { return playMakerObj.PlayMakerFSM.Fsm.ActiveStateName == "idle"; }
	}

	public bool IsTower
	{
		// Uses the hero config when setup has resolved it, otherwise the fighter's HeroCode, so it
		// works before and after config lookup.
		get { return null != mobHeroInfo ? 89999901 == mobHeroInfo.id || 99999901 == mobHeroInfo.id : 89999901 == fighter.Appearance.HeroCode || 99999901 == fighter.Appearance.HeroCode; }
	}
#endregion
	
#region public functions
	/// <summary>
	/// Ignores every call once HP has reached zero, so a dead unit cannot be healed back. New
	/// values are clamped to 0..MaxHP, so setHP(-50) stores 0 and setHP(MaxHP + 10) stores MaxHP.
	/// </summary>
	public void setHP(long HP, bool canDeadFly = false)
	{
		if ( this.HP <= 0 )
		{
			return;
		}
		
		if ( HP < 0 )
		{
			HP = 0;
		}
		else if ( HP > MaxHP )
		{
			HP = MaxHP;
		}

		this.HP = HP;
		if ( ( Team == TeamFlag.BLUE ) && ( this.HP == 0 ) )
		{
			Util.gameMan.fightBarPanel.playKillAudio();
		}

		if ( null != namePanel )
		{
			namePanel.hpSld.value = (float)this.HP / (float)MaxHP;
		}

		// For type 2 heroes the boss bar is refreshed. Blue ones also report HP in basis points,
		// so 2500 of 10000 HP sends 2500.
		if ( null != mobHeroInfo && mobHeroInfo.type == 2 )
		{
			Util.gameMan.fightBarPanel.updateBossHP( HP, MaxHP );
			if ( Team == TeamFlag.BLUE )
			{
				fightScene.checkBossDialogue( HP * 10000 / MaxHP );
			}
		}
		
		// Death handling runs once, on the call that brings HP to zero. It hides the name bone,
		// empties MP and chooses which death event the FSM receives.
		if ( this.HP <= 0 )
		{
			if ( null != nameTr )
			{
				nameTr.gameObject.SetActive(false);
			}

			setMP(0);
			
			// This team and party-code pair always gets the plain death, matching the
			// isDeadDisappear choice in initializePlayMaker.
			if ( ( TeamFlag.RED == Team ) && ( 80000004 == fightScene.FightBeginNotify.Info.MobPartyCode ) )
			{
				playMakerObj.PlayMakerFSM.SendEvent("dead");
			}
			else if ( canDeadFly && UnityEngine.Random.value <= 0.5f )
			{
				playMakerObj.PlayMakerFSM.Fsm.GetFsmGameObject("woundFlyGo").Value = SelfDeadFlyTr[ Util.randValue(SelfDeadFlyTr.Length) ].gameObject;
				playMakerObj.PlayMakerFSM.SendEvent("dead and fly");
			}
			else
			{
				playMakerObj.PlayMakerFSM.SendEvent("dead");
			}

			// Towers get no separate death callback from the FSM, so the destroy effect runs here
			// immediately.
			if ( IsTower )
			{
				onDeadDestroyEvent();
			}
		}
	}
	
	public void setMP(int MP)
	{
		// Clamps to 0..MaxMP, so with MaxMP 100 a request for 130 stores 100 and -5 stores 0. The
		// red team's bar UI is refreshed on every change.
		MP = Mathf.Clamp(MP, 0, MaxMP);
		this.MP = MP;
		
		if ( null != namePanel )
		{
			namePanel.mpSld.value = (float)this.MP / (float)MaxMP;
		}
		
		if ( TeamFlag.RED == Team )
		{
			Util.gameMan.fightBarPanel.refreshSelfUnitMPBars(this);
		}
	}
	
	public override string ToString ()
	{
		return string.Format ("[{0}, {1}]", Team, Slot);
	}
#endregion

#region other function
	/// <summary>
	/// Starts from the fighter's base attribute and adds buff modifiers. It skips buffs with no
	/// remaining value and buffs whose scene mask excludes the current fight reason.
	/// </summary>
	public long getAttributeByType(MOLHero.AttributeType attrType, FightUnit2 targetUnit = null)
	{
		long attrValue = fighter.Attributes[(int)attrType];
		long result = attrValue;

		foreach( KeyValuePair<int,FightUnitBuffMan.Buff> pair in BuffMan.Buffs)
		{
			if(pair.Value.remainingValue == 0)
			{
				continue;
			}
			// The mask bit is 1 << (FightReason - 1). Reason 3 tests bit value 4, so a mask of 5
			// lets the buff apply and a mask of 2 skips it. A mask of 0 applies in every scene.
			if(pair.Value.fightBuffInfo.effectSceneMask != 0
			   && (((1 << (int)fightScene.FightBeginNotify.Info.FightReason - 1) & pair.Value.fightBuffInfo.effectSceneMask) == 0))
			{
				continue;
			}
			
			// Each stack adds param2 flat plus param3 basis points of the base value. With base
			// 1000, param2 50, param3 1000 and count 2, the result is 1000 + 100 + 200 = 1300.
			// Percentages scale the base, not the running total, so several buffs add together
			// rather than compound.
			if( (int)FightEffect.BuffType.SELF_MODIFY_SELF_ATTRIBUTE == pair.Value.fightBuffInfo.type && pair.Value.fightBuffInfo.param1 == (int)attrType )
			{
				result += pair.Value.fightBuffInfo.param2 * pair.Value.count + attrValue * pair.Value.fightBuffInfo.param3 * pair.Value.count / 10000;
			}
			
			if( (int)FightEffect.BuffType.SELF_ALL_ATTRIBUTES_BY_PRECENT == pair.Value.fightBuffInfo.type )
			{
				result += attrValue * pair.Value.fightBuffInfo.param1 * pair.Value.count / 10000;
			}
		}

		// The target's SELF_MODIFY_TARGET_ATTRIBUTE buffs also shape this unit's value, using the
		// same stacking formula.
		if(targetUnit != null)
		{
			foreach( KeyValuePair<int,FightUnitBuffMan.Buff> pair in targetUnit.BuffMan.Buffs)
			{
				if(pair.Value.remainingValue == 0)
				{
					continue;
				}
				if(pair.Value.fightBuffInfo.effectSceneMask != 0
				   && (((1 << (int)fightScene.FightBeginNotify.Info.FightReason - 1) & pair.Value.fightBuffInfo.effectSceneMask) == 0))
				{
					continue;
				}
				
				if( (int)FightEffect.BuffType.SELF_MODIFY_TARGET_ATTRIBUTE == pair.Value.fightBuffInfo.type && pair.Value.fightBuffInfo.param1 == (int)attrType )
				{
					result += pair.Value.fightBuffInfo.param2 * pair.Value.count + attrValue * pair.Value.fightBuffInfo.param3 * pair.Value.count / 10000;
				}
			}
		}
		
		return result;
	}

	/// <summary>
	/// Scales the flat attribute by the summed relative attributes in basis points. A flat value of
	/// 1300 with 2000 relative gives 1300 * 12000 / 10000 = 1560. Only the flat part sees the
	/// target's buffs.
	/// </summary>
	public long getPhysicalDamage(FightUnit2 targetUnit = null)
	{
		long resultCone = getAttributeByType(MOLHero.AttributeType.PHYSICAL_DAMAGE, targetUnit);
		long resultRatio = getAttributeByType(MOLHero.AttributeType.RELATIVE_PHYSICAL_DAMAGE) + getAttributeByType(MOLHero.AttributeType.RELATIVE_ALL_DAMAGE);
		return resultCone * (10000 + resultRatio) / 10000;
	}
	
	public long getMagicalDamage(FightUnit2 targetUnit = null)
	{
		long resultCone = getAttributeByType(MOLHero.AttributeType.MAGICAL_DAMAGE, targetUnit);
		long resultRatio = getAttributeByType(MOLHero.AttributeType.RELATIVE_MAGICAL_DAMAGE) + getAttributeByType(MOLHero.AttributeType.RELATIVE_ALL_DAMAGE);
		return resultCone * (10000 + resultRatio) / 10000;
	}
	
	public long getPhysicalDefense(FightUnit2 targetUnit = null)
	{
		long resultCone = getAttributeByType(MOLHero.AttributeType.PHYSICAL_DEFENSE, targetUnit);
		long resultRatio = getAttributeByType(MOLHero.AttributeType.RELATIVE_PHYSICAL_DEFENSE) + getAttributeByType(MOLHero.AttributeType.RELATIVE_ALL_DEFENSE);
		return resultCone * (10000 + resultRatio) / 10000;
	}
	
	public long getMagicalDefense(FightUnit2 targetUnit = null)
	{
		long resultCone = getAttributeByType(MOLHero.AttributeType.MAGICAL_DEFENSE, targetUnit);
		long resultRatio = getAttributeByType(MOLHero.AttributeType.RELATIVE_MAGICAL_DEFENSE) + getAttributeByType(MOLHero.AttributeType.RELATIVE_ALL_DEFENSE);
		return resultCone * (10000 + resultRatio) / 10000;
	}
#endregion

#region core functions
	/// <summary>
	/// Must run before loadResource and doAction. Both rely on the configs resolved here, and
	/// initializePlayMaker at the end needs origPosition, origRotation and dummyTr already set.
	/// </summary>
	public void setup(FightScene2 fightScene, TeamFlag teamFlag, int wave, Fighter2 fighter, Transform dummyTr)
	{
		this.fightScene = fightScene;
		this.Team = teamFlag;
		this.OriginalSlot = fighter.SlotIndex;
		this.fighter = fighter;
		this.dummyTr = dummyTr;
		this.HP = fighter.Appearance.HP;
		this.MaxHP = fighter.Appearance.MaxHP;
		this.MP = fighter.Appearance.MP;
		this.MaxMP = fighter.Appearance.MaxMP;

		// The buff manager is set up first because the initial MP bonus below is read from its
		// buffs. That bonus is added to the field directly, bypassing setMP's clamp and UI
		// refresh.
		buffMan.setup(fighter);
		
		this.MP += buffMan.getBuffTotalParam1ValueByType(FightEffect.BuffType.SELF_INIT_MP);
		
		this.origPosition = dummyTr.position;
		// Red spawns 100 units behind the dummy and blue 100 units above it. The FSM entry events
		// ("run in" and "drop in") then bring them to origPosition. Towers start in place.
		if ( TeamFlag.RED == this.Team )
		{
			CachedTr.position = origPosition - dummyTr.forward * 100f;
		}
		else
		{
			CachedTr.position = origPosition + dummyTr.up * 100f;
		}
		if ( IsTower )
		{
			CachedTr.position = origPosition;
		}
		this.origRotation = CachedTr.rotation = dummyTr.rotation;
		CachedTr.localRotation = dummyTr.localRotation;

		// mobHeroInfo must resolve, because every lookup below dereferences it. Inventory info
		// stays null when the hero id has no inventory entry.
		mobHeroInfo = Util.confMan.mobHeroConf.getInfoById( fighter.Appearance.HeroCode );
		
		mobResInfo = Util.confMan.mobResourceConf.getInfoById( mobHeroInfo.resId );
		
		if ( Util.confMan.invBaseConf.getUniqueIdMap().ContainsKey( mobHeroInfo.id ) )
		{
			invBaseInfo = Util.confMan.invBaseConf.getInfoById( mobHeroInfo.id );
		}
		
		normalSkillActInfo = Util.confMan.skillActionConf.getInfoByJoin( new SkillActionConf.JoinKey( mobHeroInfo.normalSkillId, fighter.NormalSkillLv ) );
		
		normalSkillResInfo = Util.confMan.skillResourceConf.getInfoById( normalSkillActInfo.resId );
		
		// A special skill id of 0 leaves both special fields null, which doAction and doEndAction
		// test before casting.
		if ( 0 != mobHeroInfo.specialSkillId )
		{
			specialSkillActInfo = Util.confMan.skillActionConf.getInfoByJoin( new SkillActionConf.JoinKey(mobHeroInfo.specialSkillId, fighter.SpecialSkillLv) );
			
			specialSkillResInfo = Util.confMan.skillResourceConf.getInfoById( specialSkillActInfo.resId );
		}

		// All three trigger slots share the single passive level. Slots whose id is 0 keep their
		// null entries.
		if ( 0 < fighter.PassiveSkillLv )
		{
			int[] randomSkillIdArr = { mobHeroInfo.triggerSkill1Id, mobHeroInfo.triggerSkill2Id, mobHeroInfo.triggerSkill3Id };
			for ( int i = 0; i < randomSkillIdArr.Length; i++ )
			{
				if ( 0 == randomSkillIdArr[i] )
				{
					continue;
				}

				randomSkillActInfo[i] = Util.confMan.skillActionConf.getInfoByJoin( new SkillActionConf.JoinKey(randomSkillIdArr[i], fighter.PassiveSkillLv) );
				
				randomSkillResInfo[i] = Util.confMan.skillResourceConf.getInfoById( randomSkillActInfo[i].resId );
			}
		}

		// This produces names such as "fight_unit_team[BLUE]_wave[2]_slot[3]".
		name = string.Format("fight_unit_team[{0}]_wave[{1}]_slot[{2}]", Team, wave, fighter.SlotIndex);
		
		initializePlayMaker();
	}

	public void loadResource()
	{
		resLoader.loadResource();

		if ( mobHeroInfo.type == 2 )
		{
			Util.gameMan.fightBarPanel.showBossBar( mobHeroInfo, HP, MaxHP );
		}
	}

	/// <summary>
	/// Buffs tick through onPreAttack before any check, so a stun applied there takes effect this
	/// turn. A stunned or dead unit ends the turn at once with skill code 0.
	/// </summary>
	public void doAction()
	{
		buffMan.onPreAttack();
		
		if ( buffMan.hasBuffByType(FightEffect.BuffType.SELF_STUN) || HP <= 0 )
		{
			doEndAction(0);
			return;
		}

		// Silence leaves only the normal skill, skipping the trigger and special branches.
		if (!buffMan.hasBuffByType(FightEffect.BuffType.SELF_SILENCE))
		{
			if ( 0 < fighter.PassiveSkillLv )
			{
				int[ , ] triggerSkillCondParamArr = {
						{ mobHeroInfo.triggerSkill1Cond, mobHeroInfo.triggerSkill1Param1, mobHeroInfo.triggerSkill1Param2 },
						{ mobHeroInfo.triggerSkill2Cond, mobHeroInfo.triggerSkill2Param1, mobHeroInfo.triggerSkill2Param2 },
						{ mobHeroInfo.triggerSkill3Cond, mobHeroInfo.triggerSkill3Param1, mobHeroInfo.triggerSkill3Param2 },
				};

				for ( int i = 0; i < randomSkillActInfo.Length; i++ )
				{
					if ( null == randomSkillActInfo[i] )
					{
						continue;
					}
						
					// changeMP holds the cost as a negative number. A changeMP of -50 needs MP of
					// at least 50, and slots the unit cannot afford are skipped.
					if ( MP < -randomSkillActInfo[i].changeMP )
					{
						continue;
					}
						
					// The first slot whose condition holds casts and returns, so slot order sets
					// priority. Condition 0 needs a roll of Util.randValue(10000) below param1 and
					// an HP ratio, in basis points, at or below param2. With 400 of 1000 HP the
					// ratio is 4000, which passes a param2 of 5000.
					switch ( triggerSkillCondParamArr[i, 0] )
					{
						case 0:
						int randomRate = Util.randValue(10000);
						int hpRate = (int)(HP * 10000 / MaxHP);
						if ( ( randomRate < triggerSkillCondParamArr[i, 1] ) && ( hpRate <= triggerSkillCondParamArr[i, 2] ) )
						{
							skillMan.castSkill(randomSkillActInfo[i], randomSkillResInfo[i]);
							return;
						}
						break;
						
						// The skill fires on a roll below param1, but only while the cast count
						// stays under the param2 limit.
						case 1:
						if ( skillMan.getSkillCastedCount(randomSkillActInfo[i].id) < triggerSkillCondParamArr[i, 2] )
						{
							int rateValue = Util.randValue(10000);
							if (rateValue < triggerSkillCondParamArr[i, 1])
							{
								skillMan.castSkill(randomSkillActInfo[i], randomSkillResInfo[i]);
								return;
							}
						}
						break;
						
						// The skill fires when the HP ratio drops to param1 or lower, with no
						// roll, again limited to param2 casts.
						case 2:
						if ( skillMan.getSkillCastedCount(randomSkillActInfo[i].id) < triggerSkillCondParamArr[i, 2] )
						{
							int hpValue = (int)(HP * 10000 / MaxHP);
							if ( hpValue <= triggerSkillCondParamArr[i, 1] )
							{
								skillMan.castSkill(randomSkillActInfo[i], randomSkillResInfo[i]);
								return;
							}
						}
						break;
					}				
				}
			}
			
			// Units not owned by the local player cast the special skill whenever MP allows. The
			// local player's units do so only when IsNeedCastSpecialSkill is set, and otherwise
			// fall through to the normal skill.
			if ( ( null == fighter.PlayerId )
				|| !OtherExMethod.Compare(fighter.PlayerId, Util.gameMan.player.id)
				|| IsNeedCastSpecialSkill )
			{
				if ( ( null != specialSkillActInfo ) && ( MP >= -specialSkillActInfo.changeMP ) )
				{
					skillMan.castSkill(specialSkillActInfo, specialSkillResInfo);
					return;
				}
			}
		}

		skillMan.castSkill(normalSkillActInfo, normalSkillResInfo);
	}

	public void doEndAction(int skillCode)
	{
		doEndAction( skillCode, false );
	}

	/// <summary>
	/// Buffs tick through onPostAttack even for skipped turns. When isWaveEnd is set, the turn is
	/// not advanced and the time scale is reset to normal speed instead.
	/// </summary>
	public void doEndAction(int skillCode, bool isWaveEnd)
	{
		buffMan.onPostAttack();
		
		if ( TeamFlag.RED == Team )
		{
			Util.gameMan.fightBarPanel.refreshSelfUnitSkillCasting(this, skillCode);
		}

		if ( !isWaveEnd )
		{
			// A unit not owned by the local player that is neither stunned nor silenced is pushed
			// to the round manager's head when it can pay for its special. It is queued before
			// nextTurn is requested.
			if (( !OtherExMethod.Compare(Util.gameMan.player.id, fighter.PlayerId) )
			    && !buffMan.hasBuffByType(FightEffect.BuffType.SELF_STUN)
			    && !buffMan.hasBuffByType(FightEffect.BuffType.SELF_SILENCE) )
			{
				if ( ( null != SpecialSkillActInfo ) && ( MP >= -SpecialSkillActInfo.changeMP ) )
				{
					fightScene.RoundMan.addToHead( this );
				}
			}
		
			gotoNextTurn();
		}
		else
		{
			Time.timeScale = 1f;
		}
	}

	/// <summary>
	/// Requires both Mob and NamePanel to be set. After onDeadDestroyEventImpl clears mob, this
	/// call cannot be used.
	/// </summary>
	public void show( bool isShow )
	{
		Mob.CachedGo.SetActive( isShow );
		NamePanel.CachedGo.SetActive( isShow );
		if ( isShow )
		{
			Mob.animation.Play("idle2");
		}
	}

	/// <summary>
	/// Slot 7 gets no displacement. A crit moves the unit less (-3 against -5 on z) and skips the
	/// punch back.
	/// </summary>
	public void wound( bool isCrit )
	{
		if ( !isCrit )
		{
		    playMakerObj.PlayMakerFSM.Fsm.GetFsmVector3("woundMoveDist").Value = ( 7 != Slot ) ? new Vector3(0f, 0f, -5f) : Vector3.zero;
		    playMakerObj.PlayMakerFSM.Fsm.GetFsmVector3("woundPunchDist").Value = ( 7 != Slot ) ? new Vector3(0f, 0f, 5f) : Vector3.zero;
		}
		else
		{
		    playMakerObj.PlayMakerFSM.Fsm.GetFsmVector3("woundMoveDist").Value = ( 7 != Slot ) ? new Vector3(0f, 0f, -3f) : Vector3.zero;
		    playMakerObj.PlayMakerFSM.Fsm.GetFsmVector3("woundPunchDist").Value = ( 7 != Slot ) ? new Vector3(0f, 0f, 0f) : Vector3.zero;
		}
		playMakerObj.PlayMakerFSM.SendEvent("wound");
	}

	/// <summary>
	/// A positive delta is a heal. Zero or a negative delta is shown as damage of the delta's
	/// magnitude.
	/// </summary>
	public void playHPNumFx(long deltaHP, bool isCrit, bool isBlock)
	{
		if ( deltaHP > 0 )
		{
			if ( isCrit )
			{
				Util.gameMan.numboardPanel.createCritHealNumPanel(NameTr, Vector2.zero, deltaHP);
			}
			else
			{
				Util.gameMan.numboardPanel.createHealNumPanel(NameTr, Vector2.zero, deltaHP);
			}
		}
		else
		{
			if ( isCrit && isBlock )
			{
				Util.gameMan.numboardPanel.createCritParryDamageNumPanel(NameTr, Vector2.zero, -deltaHP);
			}
			else if ( isCrit )
			{
				Util.gameMan.numboardPanel.createCritDamageNumPanel(NameTr, Vector2.zero, -deltaHP);
			}
			else if ( isBlock )
			{
				// The flag alternates on successive ordinary and parry hits (false, true,
				// false...). Crit popups do not advance the counter.
				numFXIndex++;
				Util.gameMan.numboardPanel.createParryDamageNumPanel(NameTr, Vector2.zero, -deltaHP, ( numFXIndex % 2 == 0 ));
			}
			else
			{
				numFXIndex++;
				Util.gameMan.numboardPanel.createDamageNumPanel(NameTr, Vector2.zero, -deltaHP, ( numFXIndex % 2 == 0 ));
			}
		}
	}

	public void playTextFx(string text)
	{
		Util.gameMan.numboardPanel.createSkillNamePanel(NameTr, Vector2.zero, text, 2.0f);
	}

	/// <summary>
	/// Reparents onto winTr with an identity local transform when one is given. Buffs are cleared
	/// and the name panel hidden before the FSM gets "win".
	/// </summary>
	public void win( Transform winTr )
	{
		if ( null != winTr )
		{
			CachedTr.parent = winTr;
			CachedTr.localPosition = Vector3.zero;
			CachedTr.localRotation = Quaternion.identity;
		}

		BuffMan.clear();

		if ( null != namePanel )
		{
			namePanel.CachedGo.SetActive(false);
		}
		playMakerObj.PlayMakerFSM.SendEvent("win");
	}
	
	/// <summary>
	/// Deactivates the whole unit rather than sending an FSM event.
	/// </summary>
	public void winAndHide()
	{
		BuffMan.clear();

		if ( null != namePanel )
		{
			namePanel.CachedGo.SetActive(false);
		}
		CachedGo.SetActive(false);
	}

	public void lose()
	{
		BuffMan.clear();

		if ( null != namePanel )
		{
			namePanel.CachedGo.SetActive(false);
		}
		playMakerObj.PlayMakerFSM.SendEvent("lose");
	}
	
	public void onDeadFlyDestroyEvent()
	{
		onDeadDestroyEventImpl(true);
	}
	
	public void onDeadDestroyEvent()
	{
		onDeadDestroyEventImpl(false);
	}
#endregion
	
	#region inner functions  
	internal void Awake()
	{
		resLoader = GetComponent<FightUnitResourceLoader>();
		
		buffMan = GetComponent<FightUnitBuffMan>();

		skillMan = GetComponent<FightUnitSkillMan>();
	}
	
	/// <summary>
	/// The name panel was created through nameboardPanel in onAvatarLoaded, so it is destroyed
	/// explicitly here along with the buff state.
	/// </summary>
	internal void OnDestroy()
	{
		buffMan.clear();

		if ( ( null != namePanel ) && ( null != namePanel ) && ( null != namePanel.gameObject ) )
		{
			GameObject.Destroy( namePanel.gameObject );
		}
	}
	
	/// <summary>
	/// Death-disappear is turned off for towers and for the red team under that party code, so
	/// those bodies stay. The resting pose, team, slot and dummy are copied into FSM variables for
	/// its movement states.
	/// </summary>
	internal void initializePlayMaker()
	{
		playMakerObj = GetComponent< PlayMakerObject >();
		if ( IsTower )
		{
			playMakerObj.PlayMakerFSM.Fsm.GetFsmBool("isDeadDisappear").Value = false;
		}
		else if ( ( TeamFlag.RED == Team ) && ( 80000004 == fightScene.FightBeginNotify.Info.MobPartyCode ) )
		{
			playMakerObj.PlayMakerFSM.Fsm.GetFsmBool("isDeadDisappear").Value = false;
		}
		else
		{
			playMakerObj.PlayMakerFSM.Fsm.GetFsmBool("isDeadDisappear").Value = true;
		}
		playMakerObj.PlayMakerFSM.Fsm.GetFsmVector3("origPosition").Value = origPosition;
		playMakerObj.PlayMakerFSM.Fsm.GetFsmQuaternion("origRotation").Value = origRotation;
		playMakerObj.PlayMakerFSM.Fsm.GetFsmInt("team").Value = (int)Team;
		playMakerObj.PlayMakerFSM.Fsm.GetFsmInt("slot").Value = fighter.SlotIndex;
		playMakerObj.PlayMakerFSM.Fsm.GetFsmGameObject("selfDummyGo").Value = DummyTr.gameObject;
	}

	/// <summary>
	/// Moves the avatar's CharacterController settings onto the unit and removes the avatar's copy,
	/// so only the unit's controller remains. The avatar is then parented under the unit with an
	/// identity local transform.
	/// </summary>
	internal void onAvatarLoaded()
	{
		CharacterController mobCC = mob.GetComponent<CharacterController>();
		CharacterController unitCC = gameObject.GetComponent<CharacterController>();
		if ( null == unitCC )
		{
			unitCC = gameObject.AddComponent<CharacterController>();
		}
		unitCC.center = mobCC.center;
		unitCC.height = mobCC.height;
		unitCC.radius = mobCC.radius;
		unitCC.slopeLimit = mobCC.slopeLimit;
		unitCC.stepOffset = mobCC.stepOffset;
		GameObject.Destroy(mobCC);
		
		mob.setup(CachedTr, unitCC);
		
		mob.CachedTr.parent = transform;
		mob.CachedTr.localPosition = Vector3.zero;
		mob.CachedTr.localRotation = Quaternion.identity;
		mob.CachedTr.localScale = Vector3.one;
		mob.speed = 10.0f;
		mob.rotationSpeed = 20.0f;
		mob.CachedGo.SetActive(true);
		mob.animation.Play("idle2");
		
		playMakerObj.PlayMakerFSM.Fsm.GetFsmGameObject("mob").Value = mob.CachedGo;
		
		// The wound wait lasts at least 0.5 seconds, so a 0.3 second wound clip still yields 0.5.
		playMakerObj.PlayMakerFSM.Fsm.GetFsmFloat("woundAnimTime").Value = Mathf.Max(0.5f, mob.animation["wound"].length);

		// Type 2 heroes are enlarged by 1.35 times the current scale, so running this twice would
		// compound the scale.
		CachedTr.localScale = ( mobHeroInfo.type == 2 ) ? CachedTr.localScale * 1.35f : CachedTr.localScale;

		// Bones are looked up by name on the avatar. The name panel is only created when the
		// "name" bone exists, otherwise namePanel stays null.
		leftHandTr = Util.getChildBone(mob.CachedTr, "left_hand", 0);
		rightHandTr = Util.getChildBone(mob.CachedTr, "right_hand", 0);
		hitTr = Util.getChildBone(mob.CachedTr, "hit", 0);
		nameTr = Util.getChildBone(mob.CachedTr, "name", 0);
		if ( null != nameTr )
		{
			namePanel = Util.gameMan.nameboardPanel.createNamePanel(nameTr, Vector2.zero, "panel_name", null);
			namePanel.setLevel(fighter.Appearance.Level);
			namePanel.showBar(true);
			namePanel.setHPValue((float)HP / (float)MaxHP);
			namePanel.setMPValue((float)MP / (float)MaxMP);
			namePanel.setCastValue(0f, 0f);
			if ( 29900001 == mobResInfo.id )
			{
				namePanel.castSld.gameObject.SetActive(false);
			}
			if ( ( null != namePanel.frontIconSpr ) && !IsTower )
			{
				namePanel.frontIconSpr.spriteName = MOLHero.classIconSpriteNames[(int)fighter.Appearance.Clazz];
				namePanel.frontIconSpr.cachedGameObject.SetActive(true);
			}
			if ( null != namePanel.leaderIconSpr )
			{
				if ( fighter.Appearance.IsLeader )
				{
					namePanel.leaderIconSpr.cachedGameObject.SetActive(true);
				}
				
			}
		}
		else
		{
			Debug.LogError(string.Format("Can't find \"name\" bone on the \"{0}\".", name));
		}

		if ( ( 50001001 == mobHeroInfo.id ) || ( 50002001 == mobHeroInfo.id ) )
		{
			namePanel.setName(string.Empty);
		}

		// The shadow is moved under the avatar so it follows the avatar's movement rather than the
		// unit's root.
		Transform shadowTr = transform.FindChild("shadow");
		if ( null != shadowTr )
		{
			shadowTr.parent = mob.transform;
		}

		// Path smoothing is added only when the avatar carries a Seeker, interpolating the end
		// point and applying two passes of offset smoothing.
		if ( null != mob.seeker )
		{
			mob.seeker.startEndModifier.exactEndPoint = StartEndModifier.Exactness.Interpolate;
			gameObject.AddComponent<FunnelModifier>();
			SimpleSmoothModifier sms = gameObject.AddComponent<SimpleSmoothModifier>();
			sms.smoothType = SimpleSmoothModifier.SmoothType.OffsetSimple;
			sms.iterations = 2;
			sms.offset = 0.2f;
		}
		else
		{
			Debug.LogError(string.Format("Monitor \"{0}\" don't have Seeker component.", name));
		}

		Util.setLayer(transform, Util.PLAYER_LAYER);

		resLoader.createFxPools();

		// The entry event matches the spawn offsets in setup: towers and blue units drop in, and
		// red units run in.
		if ( IsTower )
		{
			playMakerObj.PlayMakerFSM.Fsm.Event("drop in");
		}
		else
		{
			playMakerObj.PlayMakerFSM.Fsm.Event( ( TeamFlag.RED == Team ? "run in" : "drop in" ) );
		}
	}

	/// <summary>
	/// A fly-away death spawns no explosion. Other deaths spawn a pooled effect from "fight_fx" at
	/// the unit, using a separate effect name for towers. Clearing mob afterward makes show and
	/// onAvatarLoaded unusable.
	/// </summary>
	protected void onDeadDestroyEventImpl(bool isDeadFly)
	{
		if ( !isDeadFly )
		{
			GameObject fxDeadGo = ResLoader.getSkillFx( IsTower ? "fx_ta_baozha" : "fx_dead" );
			if ( null != fxDeadGo )
			{
				Transform fxTr = PoolManager.Pools["fight_fx"].Spawn( fxDeadGo.transform, CachedTr.position, Quaternion.identity );
				if ( null == fxTr )
				{
					Debug.LogError(string.Format("{0} spawn cast fx \"fx_dead\" failed.", this));
				}
			}
		}
		
		if ( null != namePanel )
		{
			namePanel.CachedGo.SetActive(false);
		}

		mob = null;
	}
	
	/// <summary>
	/// A delay at or below Single.Epsilon advances immediately. Longer delays go through a
	/// coroutine, which Unity stops if this GameObject is deactivated first.
	/// </summary>
	protected void gotoNextTurn(float delayTime = 0f)
	{
		if (delayTime <= Single.Epsilon)
		{
			fightScene.RoundMan.nextTurn();
		}
		else
		{
			StartCoroutine(delayGotoNextTurn(delayTime));
		}
	}
	
	private IEnumerator delayGotoNextTurn(float delayTime)
	{
		yield return new WaitForSeconds(delayTime);

		fightScene.RoundMan.nextTurn();
	}
	#endregion
}
