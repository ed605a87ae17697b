using UnityEngine;
using System.Collections.Generic;

using Org.ValvoLix.Roc;
using PathologicalGames;
using MoeOfLegends;

using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

using u = MoeOfLegends.Util;

/// <summary>
/// The "Fight2" battle scene. It is entered with the server's FightBeginNotify2 as user data and
/// plays the fight back with the fight classes: it loads the fight map, creates one FightUnit2 per
/// Fighter2 of every wave of both teams at the dummy slots, and hands them to FightRoundMan, which
/// runs the rounds. Each wave waits, PAUSING, for the player to continue (formation changes are
/// allowed meanwhile), then plays until one side of the wave is over. The next wave of that side
/// follows, or the fight ends: the winners pose, the result panel opens and the fight-end request
/// is sent once.
/// </summary>
public sealed class FightScene2 : SceneBase, IScene {

	public enum FightState {
		LOADING,	// the units of the current waves are still loading
		PAUSING,	// the waves are ready; the formation may change until the player continues
		BEGINNING,	// the fight-begin effect is playing
		FIGHTING,	// FightRoundMan runs the rounds
		WAVE_END,	// one side of the current wave is over; the next step waits for the deaths to play
		FINISHED,	// a side is over for good, or the scene has been left
	}

	/// <summary>
	/// Waves and slots per team, as in the mob party configuration (three waves of nine slots).
	/// </summary>
	public const int MAX_WAVES = 3;
	public const int MAX_SLOTS = 9;

	/// <summary>
	/// Scene resource of fights whose configuration names no fight scene (arena).
	/// </summary>
	public const int DEFAULT_FIGHT_RESOURCE_ID = 10000002;

	/// <summary>
	/// Seconds between the end of a wave and the next step, so the last deaths can play.
	/// </summary>
	private const float WAVE_END_DELAY = 1.5f;

	// Dialogue conditions given to MOLGuide.showSceneDialogue: -1 is the boss HP share (SceneDialoguePanel
	// resumes the rounds it paused), the wave index 0..2 comes before that wave, then the end of the fight.
	private const int DIALOGUE_BOSS_HP = -1;
	private const int DIALOGUE_FIGHT_WIN = 3;
	private const int DIALOGUE_FIGHT_LOSE = 4;

	private const string FIGHT_FX_POOL_NAME = "fight_fx";

	#region Properties
	public FightBeginNotify2 FightBeginNotify {
		get {
			return fightBeginNotify;
		}
	}

	public FightUnit2[,] RedTeam {
		get {
			return redTeam;
		}
	}

	public FightUnit2[,] BlueTeam {
		get {
			return blueTeam;
		}
	}

	public int RedTeamWaveIndex {
		get {
			return redTeamWaveIndex;
		}
	}

	public int BlueTeamWaveIndex {
		get {
			return blueTeamWaveIndex;
		}
	}

	/// <summary>
	/// The red slot dummies by slot index; FightFormatter drops dragged units on them.
	/// </summary>
	public Transform[] RedTeamTrs {
		get {
			return redTeamTrs;
		}
	}

	public Transform RedCenterTr {
		get {
			return redCenterTr;
		}
	}

	public Transform BlueCenterTr {
		get {
			return blueCenterTr;
		}
	}

	public Transform CenterTr {
		get {
			return centerTr;
		}
	}

	public FightRoundMan RoundMan {
		get {
			return roundMan;
		}
	}

	public FightState State {
		get {
			return state;
		}
	}

	/// <summary>
	/// Damage dealt to the blue team, as a positive sum; FightUnitSkillMan adds to it on every hit.
	/// </summary>
	public long TotalSelfDamage {
		get {
			return totalSelfDamage;
		}
		set {
			totalSelfDamage = value;
		}
	}
	#endregion

	private FightBeginNotify2 fightBeginNotify;
	private FightState state = FightState.LOADING;

	private readonly FightUnit2[,] redTeam = new FightUnit2[MAX_WAVES, MAX_SLOTS];
	private readonly FightUnit2[,] blueTeam = new FightUnit2[MAX_WAVES, MAX_SLOTS];
	private int redTeamWaveIndex;
	private int blueTeamWaveIndex;
	private int numOfRedWaves;
	private int numOfBlueWaves;
	private bool isUnitsCreated;
	private bool isResourceLoading;

	private readonly Transform[] redTeamTrs = new Transform[MAX_SLOTS];
	private readonly Transform[] blueTeamTrs = new Transform[MAX_SLOTS];
	private Transform redCenterTr;
	private Transform blueCenterTr;
	private Transform centerTr;
	private Transform redWinTr;
	private Transform blueWinTr;
	private Transform[] redDeadFlyTrs = new Transform[0];
	private Transform[] blueDeadFlyTrs = new Transform[0];

	private FightUnit2 unitTemplate;
	private FightRoundMan roundMan;
	private FightFormatter formatter;
	private GameObject fxPoolGo;
	private Camera mainCamera;

	private long totalSelfDamage;
	private bool isFinishShown;
	private bool isEndRequestSent;

	private System.Action nextStep;
	private float nextStepTime;

	//--------------------------------------------------
	// IScene
	//--------------------------------------------------
	public SceneMan.SceneType getSceneType() {
		return sceneType;
	}

	public override void enter(System.Object userData) {
		base.enter(userData);

		setSceneType(SceneMan.SceneType.Fight2);

		Debug.Log("Enter FightScene2.");

		fightBeginNotify = userData as FightBeginNotify2;
		if (fightBeginNotify == null || fightBeginNotify.Info == null) {
			Debug.LogError("Enter FightScene2 without fight info.");
			state = FightState.FINISHED;
			return;
		}

		mainCamera = Camera.main;
		state = FightState.LOADING;

		createFightObjects();

		// Each fight shows its dialogues anew.
		u.gameMan.guide.resetDialogue();
		u.gameMan.fightBarPanel.reset();

		// The scene cut plays the transition and gets its "begin load scene" and "scene loaded"
		// events from SceneBase.update. The loading starts at once, so it never waits on a cut whose
		// transition does not run; the cut's own call to loadResource then finds it started.
		loadSceneCut();
		loadResource();
	}

	public override void leave(SceneMan.SceneType newSceneType) {
		base.leave(newSceneType);

		Debug.Log("Leave FightScene2.");

		state = FightState.FINISHED;
		nextStep = null;

		destroyFightObjects();

		u.gameMan.fightBarPanel.IsFighting = false;
		u.gameMan.fightBarPanel.show(false);
		Time.timeScale = 1f;

		unloadScene();
	}

	public override void update() {
		base.update();

		// A wave is ready when every living unit of the current red and blue waves has loaded.
		if (state == FightState.LOADING && isUnitsCreated && isWaveLoaded()) {
			onWaveReady();
		}

		if (nextStep != null && Time.time >= nextStepTime) {
			System.Action step = nextStep;
			nextStep = null;
			step();
		}
	}

	//--------------------------------------------------
	// Fight flow
	//--------------------------------------------------
	/// <summary>
	/// Called by the continue button while PAUSING, which starts the fight-begin effect, and by
	/// FightBeginPanel when that effect ends, which starts the rounds.
	/// </summary>
	public void beginFight() {
		switch (state) {
		case FightState.PAUSING:
			state = FightState.BEGINNING;
			u.gameMan.fightBarPanel.showSkills(true);
			showFightBeginPanel();
			break;
		case FightState.BEGINNING:
			state = FightState.FIGHTING;
			u.gameMan.fightBarPanel.IsFighting = true;
			roundMan.nextTurn();
			break;
		}
	}

	/// <summary>
	/// Called when a unit ends its action (and when a skill finds no target). True when the
	/// current wave of either team has no living unit, or when the fight is not running; the unit
	/// then starts no next turn, and the scene goes on to the next wave or to the end of the fight.
	/// </summary>
	public bool checkWaveEnd() {
		if (state != FightState.FIGHTING) {
			return true;
		}

		bool isRedOver = isWaveOver(redTeam, redTeamWaveIndex);
		bool isBlueOver = isWaveOver(blueTeam, blueTeamWaveIndex);
		if (!isRedOver && !isBlueOver) {
			return false;
		}

		state = FightState.WAVE_END;
		u.gameMan.fightBarPanel.IsFighting = false;

		if (isBlueOver && !isRedOver && blueTeamWaveIndex + 1 < numOfBlueWaves) {
			setNextStep(WAVE_END_DELAY, delegate { gotoNextWave(FightUnit2.TeamFlag.BLUE); });
		}
		else if (isRedOver && !isBlueOver && redTeamWaveIndex + 1 < numOfRedWaves) {
			setNextStep(WAVE_END_DELAY, delegate { gotoNextWave(FightUnit2.TeamFlag.RED); });
		}
		else {
			bool isEnemyOver = isBlueOver && !isRedOver;
			setNextStep(WAVE_END_DELAY, delegate { endFight(isEnemyOver); });
		}

		return true;
	}

	/// <summary>
	/// Called when a blue boss's HP changes, with its HP share in ten-thousandths. The first time
	/// the share falls to a dialogue line's threshold, the dialogue opens and the rounds pause
	/// until it closes.
	/// </summary>
	public void checkBossDialogue(long hpRate) {
		if (state != FightState.FIGHTING || hpRate <= 0) {
			return;
		}

		if (u.gameMan.guide.showSceneDialogue(fightBeginNotify.Info.MobPartyCode, DIALOGUE_BOSS_HP, (int)hpRate)) {
			roundMan.pause();
		}
	}

	/// <summary>
	/// Ends the fight once: the winners of the last wave pose (the leader, or the first living unit,
	/// at winTr; the others hide), the result panel opens and the end request is sent. Called when a
	/// side is over, or through GameMan.finishFight after the closing dialogue.
	/// </summary>
	public void finishFight(bool isEnemyOver, Transform winTr) {
		if (isFinishShown) {
			return;
		}
		isFinishShown = true;
		state = FightState.FINISHED;
		nextStep = null;

		roundMan.pause();
		Time.timeScale = 1f;
		u.gameMan.fightBarPanel.IsFighting = false;

		FightUnit2[,] winTeam = isEnemyOver ? redTeam : blueTeam;
		int winWaveIndex = isEnemyOver ? redTeamWaveIndex : blueTeamWaveIndex;
		FightUnit2 posingUnit = null;
		for (int i = 0; i < MAX_SLOTS; i++) {
			FightUnit2 unit = winTeam[winWaveIndex, i];
			if (unit != null && unit.HP > 0 && !unit.IsTower) {
				if (posingUnit == null || (unit.FighterInfo.Appearance.IsLeader && !posingUnit.FighterInfo.Appearance.IsLeader)) {
					posingUnit = unit;
				}
			}
		}
		for (int i = 0; i < MAX_SLOTS; i++) {
			FightUnit2 unit = winTeam[winWaveIndex, i];
			if (unit != null && unit.HP > 0 && !unit.IsTower) {
				if (unit == posingUnit) {
					unit.win(winTr);
				}
				else {
					unit.winAndHide();
				}
			}
		}
		if (winTr != null) {
			applyCameraPose(winTr);
		}

		if (isEnemyOver) {
			u.nguiExtraMan.showWidget("UI/panel_fight_win", "panel_fight_win");
		}
		else {
			u.nguiExtraMan.showWidget("UI/panel_fight_fall", "panel_fight_fall");
		}

		sendEndRequest(isEnemyOver);
	}

	/// <summary>
	/// Reports the result to the server. Only the first call sends; the result panels call it
	/// again when their effect has played.
	/// </summary>
	public void sendEndRequest(bool isWin) {
		if (isEndRequestSent) {
			return;
		}
		isEndRequestSent = true;

		FightEndRequest2 req = new FightEndRequest2();
		req.IsWin = isWin;
		req.TotalDamage = totalSelfDamage;
		u.gameMan.msgMan.send((byte)req.MajorId, (int)req.MinorId, req,
			ThriftSerializerPool.getInstance().getSerializer<FightEndRequest2>(null));
	}

	/// <summary>
	/// Creates a unit of the hero code at a slot of the team's current wave, with its fighter built
	/// from the hero configuration. The caller frees the slot first and loads the unit's resources.
	/// </summary>
	public FightUnit2 summoneUnit(FightUnit2.TeamFlag team, int slot, int heroCode) {
		MobHeroConf.Info mobHeroInfo = u.confMan.mobHeroConf.getInfoById(heroCode);
		FightUnit2[,] teamUnits = team == FightUnit2.TeamFlag.RED ? redTeam : blueTeam;
		int waveIndex = team == FightUnit2.TeamFlag.RED ? redTeamWaveIndex : blueTeamWaveIndex;

		// Summoned units have the MP cap of their side.
		int maxMP = Mathf.Max(1, mobHeroInfo.initMP);
		for (int i = 0; i < MAX_SLOTS; i++) {
			if (teamUnits[waveIndex, i] != null) {
				maxMP = teamUnits[waveIndex, i].MaxMP;
				break;
			}
		}

		FighterAppearance2 appearance = new FighterAppearance2();
		appearance.HeroCode = heroCode;
		appearance.Clazz = mobHeroInfo.clazz;
		appearance.Level = mobHeroInfo.level;
		appearance.HP = mobHeroInfo.HP;
		appearance.MaxHP = mobHeroInfo.HP;
		appearance.MP = mobHeroInfo.initMP;
		appearance.MaxMP = maxMP;
		appearance.IsLeader = false;

		List<long> attributes = new List<long>();
		for (int i = 0; i < (int)MOLHero.AttributeType.MAX; i++) {
			attributes.Add(0L);
		}
		attributes[(int)MOLHero.AttributeType.PHYSICAL_DAMAGE] = mobHeroInfo.physicalDamage;
		attributes[(int)MOLHero.AttributeType.PHYSICAL_DEFENSE] = mobHeroInfo.physicalDefense;
		attributes[(int)MOLHero.AttributeType.MAGICAL_DAMAGE] = mobHeroInfo.magicalDamage;
		attributes[(int)MOLHero.AttributeType.MAGICAL_DEFENSE] = mobHeroInfo.magicalDefense;
		attributes[(int)MOLHero.AttributeType.CRIT_RATING] = mobHeroInfo.critRating;
		attributes[(int)MOLHero.AttributeType.PARRY_RATING] = mobHeroInfo.parryRating;
		attributes[(int)MOLHero.AttributeType.HP] = mobHeroInfo.HP;

		Fighter2 fighter = new Fighter2();
		fighter.Attributes = attributes;
		fighter.Buffs = new List<FighterBuff2>();
		fighter.Appearance = appearance;
		fighter.SlotIndex = slot;
		// The server sends no fighter for a summon, so its skills are at the base level.
		fighter.NormalSkillLv = 1;
		fighter.SpecialSkillLv = 1;
		fighter.PassiveSkillLv = 1;

		FightUnit2 unit = createUnit(team, waveIndex, fighter);
		if (unit != null) {
			unit.IsSummoned = true;
		}
		return unit;
	}

	/// <summary>
	/// Marks, on the name panels, who has the class advantage in each column: the first living
	/// red unit of a column (front slot, then back slot) against the first living blue unit of the
	/// same column. Class advantage does not count in the arena, so nothing is marked there.
	/// </summary>
	public void refreshRestriction() {
		for (int i = 0; i < MAX_SLOTS; i++) {
			showRestriction(redTeam[redTeamWaveIndex, i], null);
			showRestriction(blueTeam[blueTeamWaveIndex, i], null);
		}

		if (fightBeginNotify == null || fightBeginNotify.Info.FightReason == FightReason2.ARENA) {
			return;
		}

		for (int column = 0; column < 3; column++) {
			FightUnit2 selfUnit = getColumnUnit(redTeam, redTeamWaveIndex, column);
			FightUnit2 enemyUnit = getColumnUnit(blueTeam, blueTeamWaveIndex, column);
			if (selfUnit == null || enemyUnit == null) {
				continue;
			}
			if (isRestraining(selfUnit, enemyUnit)) {
				showRestriction(selfUnit, "ui_spr_zhandoukezhi");
				showRestriction(enemyUnit, "ui_spr_zhandoubeike");
			}
			else if (isRestraining(enemyUnit, selfUnit)) {
				showRestriction(selfUnit, "ui_spr_zhandoubeike");
				showRestriction(enemyUnit, "ui_spr_zhandoukezhi");
			}
		}
	}

	/// <summary>
	/// Puts the camera back on the fight's pose, after a skill's own camera moved it.
	/// </summary>
	public void resetCamera() {
		if (dummyTr != null) {
			applyCameraPose(dummyTr);
		}
	}

	/// <summary>
	/// The points a dead unit of the team may fly to.
	/// </summary>
	public Transform[] getDeadFlyTrs(FightUnit2.TeamFlag team) {
		return team == FightUnit2.TeamFlag.RED ? redDeadFlyTrs : blueDeadFlyTrs;
	}

	//--------------------------------------------------
	// Network
	//--------------------------------------------------
	internal static void registerNetworkMessage() {
		u.gameMan.msgMan.addMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_BEGIN_NTF2, onFightBeginNotify2, ThriftSerializerPool.getInstance().getSerializer<FightBeginNotify2>().deserialize);
	}

	internal static void unregisterNetworkMessage() {
		u.gameMan.msgMan.removeMessageCallback((byte)GameServerMajorId.MOL, (int)GameServerMinorId.FIGHT_BEGIN_NTF2, onFightBeginNotify2, ThriftSerializerPool.getInstance().getSerializer<FightBeginNotify2>().deserialize, true);
	}

	/// <summary>
	/// The server begins a fight: the fight scene is pushed over the current scene with the notify
	/// as its user data; the result panels pop it. A notify that comes during a fight is ignored by
	/// SceneMan.
	/// </summary>
	internal static bool onFightBeginNotify2(byte majorId, int minorId, object msg) {
		FightBeginNotify2 notify = msg as FightBeginNotify2;
		if (notify != null && notify.Info != null) {
			u.sceneMan.push(SceneMan.SceneType.Fight2, notify);
		}
		else {
			Debug.LogError("Receive an interrupted FightBeginNotify2 message.");
		}

		// Returns true on every path, including a corrupted message.
		return true;
	}

	//--------------------------------------------------
	// Loading
	//--------------------------------------------------
	protected override void loadResource() {
		if (isResourceLoading) {
			return;
		}
		isResourceLoading = true;

		int sceneResId = getFightSceneResId();
		if (u.confMan.sceneResourceConf.getUniqueIdMap().ContainsKey(sceneResId)) {
			loadScene(u.confMan.sceneResourceConf.getInfoById(sceneResId), null, null, onEnvLoadFinished, onDummyLoadFinished, null, "Fight_3D");
		}
		else {
			Debug.LogError(string.Format("Can't find resource configure {0} for fight.", sceneResId));
		}
	}

	/// <summary>
	/// Challenges fight on their team's scene and world bosses on the boss's scene (the boss is
	/// found among the blue fighters); the others on the default fight scene.
	/// </summary>
	private int getFightSceneResId() {
		FightInfo2 info = fightBeginNotify.Info;
		if (info.FightReason == FightReason2.CHALLENGE) {
			if (u.confMan.challengeTeamConf.getUniquePartyIdMap().ContainsKey(info.MobPartyCode)) {
				return u.confMan.challengeTeamConf.getInfoByPartyId(info.MobPartyCode).fightSceneResId;
			}
		}
		else if (info.FightReason == FightReason2.WORLD_BOSS) {
			foreach (SceneWorldBossConf.Info worldBossInfo in u.confMan.sceneWorldBossConf.getUniqueIdMap().Values) {
				if (hasHero(info.BlueWaves, worldBossInfo.heroId)) {
					return worldBossInfo.fightSceneResId;
				}
			}
		}
		return DEFAULT_FIGHT_RESOURCE_ID;
	}

	private static bool hasHero(List<FightWave2> waves, int heroCode) {
		if (waves != null) {
			for (int w = 0; w < waves.Count; w++) {
				if (waves[w] != null && waves[w].Fighters != null) {
					for (int i = 0; i < waves[w].Fighters.Count; i++) {
						Fighter2 fighter = waves[w].Fighters[i];
						if (fighter != null && fighter.Appearance != null && fighter.Appearance.HeroCode == heroCode) {
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	private void onEnvLoadFinished(GameObject envGo) {
		if (envGo != null) {
			MOLEnvInfo molEnvInfo = envGo.GetComponent<MOLEnvInfo>();
			if (molEnvInfo != null) {
				molEnvInfo.apply();
			}
			else {
				Debug.LogError("Can't find \"MOLEnvInfo\" component.");
			}
		}
	}

	/// <summary>
	/// The dummy holds the slot points "red_slot_0".."red_slot_8" and "blue_slot_0".."blue_slot_8",
	/// the centres "red_center", "blue_center" and "center", the dead-fly points "red_dead_fly_N"
	/// and "blue_dead_fly_N", the winners' points "red_win" and "blue_win", and the camera pose
	/// "cam_pose".
	/// </summary>
	private void onDummyLoadFinished(GameObject dummyGo) {
		if (dummyGo == null) {
			Debug.LogError("Can't find \"dummy\" game object.");
			return;
		}

		Transform tr = dummyGo.transform;
		for (int i = 0; i < MAX_SLOTS; i++) {
			redTeamTrs[i] = u.getChildBone(tr, "red_slot_" + i);
			blueTeamTrs[i] = u.getChildBone(tr, "blue_slot_" + i);
		}
		redCenterTr = u.getChildBone(tr, "red_center");
		blueCenterTr = u.getChildBone(tr, "blue_center");
		centerTr = u.getChildBone(tr, "center");
		redWinTr = u.getChildBone(tr, "red_win");
		blueWinTr = u.getChildBone(tr, "blue_win");
		redDeadFlyTrs = collectDeadFlyTrs(tr, "red_dead_fly_", redTeamTrs);
		blueDeadFlyTrs = collectDeadFlyTrs(tr, "blue_dead_fly_", blueTeamTrs);

		resetCamera();

		createUnits();

		u.gameMan.fightBarPanel.show(true);
		u.gameMan.fightBarPanel.showController(true);

		loadWave(redTeam, redTeamWaveIndex);
		loadWave(blueTeam, blueTeamWaveIndex);
	}

	/// <summary>
	/// Points named prefix0, prefix1... in order; without any, the team's slot points are used, so a
	/// dead unit always has somewhere to fly.
	/// </summary>
	private static Transform[] collectDeadFlyTrs(Transform dummyTr, string prefix, Transform[] slotTrs) {
		List<Transform> trs = new List<Transform>();
		for (int i = 0; ; i++) {
			Transform flyTr = u.getChildBone(dummyTr, prefix + i);
			if (flyTr == null) {
				break;
			}
			trs.Add(flyTr);
		}
		if (trs.Count == 0) {
			for (int i = 0; i < slotTrs.Length; i++) {
				if (slotTrs[i] != null) {
					trs.Add(slotTrs[i]);
				}
			}
		}
		return trs.ToArray();
	}

	private void createUnits() {
		unitTemplate = Resources.Load("Scenes/Fight2/unit", typeof(FightUnit2)) as FightUnit2;
		if (unitTemplate == null) {
			Debug.LogError("Can't load \"Scenes/Fight2/unit\" from resources.");
			return;
		}

		numOfRedWaves = createTeam(FightUnit2.TeamFlag.RED, fightBeginNotify.Info.RedWaves);
		numOfBlueWaves = createTeam(FightUnit2.TeamFlag.BLUE, fightBeginNotify.Info.BlueWaves);
		isUnitsCreated = true;
	}

	/// <summary>
	/// Returns the number of waves of the team (at most MAX_WAVES).
	/// </summary>
	private int createTeam(FightUnit2.TeamFlag team, List<FightWave2> waves) {
		if (waves == null) {
			return 0;
		}
		int numOfWaves = Mathf.Min(waves.Count, MAX_WAVES);
		for (int w = 0; w < numOfWaves; w++) {
			if (waves[w] == null || waves[w].Fighters == null) {
				continue;
			}
			for (int i = 0; i < waves[w].Fighters.Count; i++) {
				createUnit(team, w, waves[w].Fighters[i]);
			}
		}
		return numOfWaves;
	}

	private FightUnit2 createUnit(FightUnit2.TeamFlag team, int wave, Fighter2 fighter) {
		if (unitTemplate == null) {
			return null;
		}
		if (fighter == null || fighter.Appearance == null || fighter.SlotIndex < 0 || fighter.SlotIndex >= MAX_SLOTS) {
			Debug.LogError(string.Format("Invalid fighter of team {0} wave {1}.", team, wave));
			return null;
		}
		Transform slotTr = (team == FightUnit2.TeamFlag.RED ? redTeamTrs : blueTeamTrs)[fighter.SlotIndex];
		if (slotTr == null) {
			Debug.LogError(string.Format("Can't find the dummy of team {0} slot {1}.", team, fighter.SlotIndex));
			return null;
		}

		FightUnit2 unit = Object.Instantiate(unitTemplate) as FightUnit2;
		unit.setup(this, team, wave, fighter, slotTr);
		(team == FightUnit2.TeamFlag.RED ? redTeam : blueTeam)[wave, fighter.SlotIndex] = unit;
		return unit;
	}

	private void loadWave(FightUnit2[,] team, int waveIndex) {
		for (int i = 0; i < MAX_SLOTS; i++) {
			FightUnit2 unit = team[waveIndex, i];
			if (unit != null && unit.HP > 0) {
				unit.loadResource();
			}
		}
	}

	private bool isWaveLoaded() {
		for (int i = 0; i < MAX_SLOTS; i++) {
			FightUnit2 redUnit = redTeam[redTeamWaveIndex, i];
			if (redUnit != null && redUnit.HP > 0 && !redUnit.IsResourceLoaded) {
				return false;
			}
			FightUnit2 blueUnit = blueTeam[blueTeamWaveIndex, i];
			if (blueUnit != null && blueUnit.HP > 0 && !blueUnit.IsResourceLoaded) {
				return false;
			}
		}
		return true;
	}

	//--------------------------------------------------
	// Waves
	//--------------------------------------------------
	/// <summary>
	/// The waves are on the field: the fight bar shows the player's units of the red wave (it loads
	/// their icons, so not from inside a loading callback), the player may change the formation and
	/// continues with the fight bar's button (automatically after a while with auto fight).
	/// </summary>
	private void onWaveReady() {
		state = FightState.PAUSING;

		u.gameMan.fightBarPanel.setSelfUnits(redTeamWaveIndex, redTeam);

		u.gameMan.fightBarPanel.waveLab.text = string.Format("{0}/{1}", blueTeamWaveIndex + 1, numOfBlueWaves);
		u.gameMan.fightBarPanel.showSkills(false);

		refreshRestriction();

		u.gameMan.guide.showSceneDialogue(fightBeginNotify.Info.MobPartyCode, blueTeamWaveIndex, 0);
	}

	private void gotoNextWave(FightUnit2.TeamFlag team) {
		if (state != FightState.WAVE_END) {
			return;
		}

		roundMan.clear();
		if (team == FightUnit2.TeamFlag.BLUE) {
			blueTeamWaveIndex++;
			loadWave(blueTeam, blueTeamWaveIndex);
		}
		else {
			redTeamWaveIndex++;
			loadWave(redTeam, redTeamWaveIndex);
		}
		state = FightState.LOADING;
	}

	/// <summary>
	/// A side is over for good. The closing dialogue plays first if there is one; it finishes the
	/// fight through GameMan.finishFight when it closes.
	/// </summary>
	private void endFight(bool isEnemyOver) {
		if (state != FightState.WAVE_END) {
			return;
		}
		state = FightState.FINISHED;

		Transform winTr = isEnemyOver ? redWinTr : blueWinTr;
		if (!u.gameMan.guide.showSceneDialogue(fightBeginNotify.Info.MobPartyCode,
				isEnemyOver ? DIALOGUE_FIGHT_WIN : DIALOGUE_FIGHT_LOSE, 0, true, isEnemyOver, winTr)) {
			finishFight(isEnemyOver, winTr);
		}
	}

	private void setNextStep(float delay, System.Action step) {
		nextStepTime = Time.time + delay;
		nextStep = step;
	}

	private static bool isWaveOver(FightUnit2[,] team, int waveIndex) {
		for (int i = 0; i < MAX_SLOTS; i++) {
			FightUnit2 unit = team[waveIndex, i];
			if (unit != null && unit.HP > 0) {
				return false;
			}
		}
		return true;
	}

	//--------------------------------------------------
	// Fight begin effect
	//--------------------------------------------------
	private void showFightBeginPanel() {
		u.resMan.loadResource("prefabs/fx/ui_fight_fx.unity3d", "fx_zhandoukaishi", typeof(GameObject), 0, onFightBeginFXLoaded);
	}

	/// <summary>
	/// FightBeginPanel plays the effect and calls beginFight when it ends. Without the effect the
	/// rounds start at once.
	/// </summary>
	private void onFightBeginFXLoaded(AssetBundle assetBundle, Object asset, string url, string objectName, System.Type type, int version, object userData, string resGroup, float progress, string error) {
		if (progress >= 1.0f) {
			if (state != FightState.BEGINNING) {
				return;
			}
			GameObject effectGo = asset as GameObject;
			if (effectGo != null) {
				FightBeginPanel panel = u.nguiExtraMan.showWidget("UI/panel_fight_begin", "panel_fight_begin") as FightBeginPanel;
				if (panel != null) {
					panel.setup(this, effectGo);
					return;
				}
			}
			else {
				Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
			}
			beginFight();
		}
	}

	//--------------------------------------------------
	// Helpers
	//--------------------------------------------------
	private void createFightObjects() {
		// The units spawn their skill fx from this pool; a SpawnPool registers under its object's
		// name without the trailing "Pool".
		if (!PoolManager.Pools.ContainsKey(FIGHT_FX_POOL_NAME)) {
			fxPoolGo = new GameObject(FIGHT_FX_POOL_NAME + "Pool", typeof(SpawnPool));
		}

		GameObject roundManGo = new GameObject("round_man", typeof(FightRoundMan));
		roundMan = roundManGo.GetComponent<FightRoundMan>();
		roundMan.setup(this);

		GameObject formatterGo = new GameObject("formatter", typeof(FightFormatter));
		formatter = formatterGo.GetComponent<FightFormatter>();
		formatter.setup(this);
	}

	private void destroyFightObjects() {
		if (roundMan != null) {
			roundMan.pause();
			GameObject.Destroy(roundMan.CachedGo);
			roundMan = null;
		}
		if (formatter != null) {
			GameObject.Destroy(formatter.CachedGo);
			formatter = null;
		}

		for (int w = 0; w < MAX_WAVES; w++) {
			for (int i = 0; i < MAX_SLOTS; i++) {
				if (redTeam[w, i] != null) {
					GameObject.Destroy(redTeam[w, i].CachedGo);
					redTeam[w, i] = null;
				}
				if (blueTeam[w, i] != null) {
					GameObject.Destroy(blueTeam[w, i].CachedGo);
					blueTeam[w, i] = null;
				}
			}
		}
		isUnitsCreated = false;

		// Destroyed after the units, whose pooled fx live under it.
		if (fxPoolGo != null) {
			GameObject.Destroy(fxPoolGo);
			fxPoolGo = null;
		}
	}

	/// <summary>
	/// Applies the MOLCameraInfo of the "cam_pose" point under root to the main camera.
	/// </summary>
	private void applyCameraPose(Transform root) {
		Transform camPoseTr = u.getChildBone(root, "cam_pose");
		if (camPoseTr != null) {
			MOLCameraInfo molCamInfo = camPoseTr.gameObject.GetComponent<MOLCameraInfo>();
			if (molCamInfo != null) {
				molCamInfo.apply(mainCamera != null ? mainCamera : Camera.main);
			}
			else {
				Debug.LogError("Can't find \"MOLCameraInfo\" component.");
			}
		}
	}

	private static FightUnit2 getColumnUnit(FightUnit2[,] team, int waveIndex, int column) {
		FightUnit2 unit = team[waveIndex, column];
		if (unit == null || unit.HP <= 0 || unit.IsTower || unit.MobHeroInfo == null) {
			unit = team[waveIndex, column + 3];
		}
		if (unit == null || unit.HP <= 0 || unit.IsTower || unit.MobHeroInfo == null) {
			return null;
		}
		return unit;
	}

	private static bool isRestraining(FightUnit2 unit, FightUnit2 otherUnit) {
		HashSet<int> restrainedClazzes;
		return unit.SkillMan.restrainMap.TryGetValue(unit.MobHeroInfo.clazz, out restrainedClazzes)
			&& restrainedClazzes.Contains(otherUnit.MobHeroInfo.clazz);
	}

	/// <summary>
	/// A null sprite name hides the mark.
	/// </summary>
	private static void showRestriction(FightUnit2 unit, string spriteName) {
		if (unit == null || unit.NamePanel == null || unit.NamePanel.restrictionSpr == null) {
			return;
		}
		if (spriteName != null) {
			unit.NamePanel.restrictionSpr.spriteName = spriteName;
		}
		unit.NamePanel.restrictionSpr.cachedGameObject.SetActive(spriteName != null);
	}
}
