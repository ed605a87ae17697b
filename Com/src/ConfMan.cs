/// <summary>
/// 通过数据驱动的方式控制游戏的变量，对于属性体系，使用目前的配置表驱动方式
/// 避免使用Inspecter进行数据访问，避免编辑器表达数据无法由其他方式访问。
/// </summary>
using UnityEngine;
using System.Collections;

/// <summary>
/// Loads the game's configuration tables from one language-specific asset bundle and keeps each
/// table in a readonly field, which other code reads through the instance that Awake stores in
/// MoeOfLegends.Util.confMan. The initialize coroutine builds a URL, downloads the bundle with WWW,
/// and passes each named asset to its table's loadFromAsset through loadConfigureFromWWW. It then
/// unloads the bundle, reclaims memory and marks the manager initialized. Awake must run before
/// initialize, because the per-table loads are called through MoeOfLegends.Util.confMan rather than
/// this. onComplete runs whether loading succeeded, failed or was skipped, so callers check
/// IsInitialized to tell these cases apart.
/// </summary>
public class ConfMan : MonoBehaviour
{
    /// <summary>
    /// Set to true only after the bundle arrives without a WWW error. On failure it stays false, so
    /// a later call to initialize tries the whole download again.
    /// </summary>
    private bool isInitialized = false;

    public bool IsInitialized
    {
        get
        {
            return this.isInitialized;
        }
    }

    /// <summary>
    /// Runs as a Unity coroutine, because it yields the WWW request. If the manager is already
    /// initialized, nothing is downloaded and only onComplete runs.
    /// </summary>
    public IEnumerator initialize(string resURL, System.Action onComplete)
    {
        if (!this.isInitialized)
        {
            // Strips a trailing "/Data" segment. For example, "/game/Data" becomes "/game", while
            // "/game/other" is left unchanged. LastIndexOf cuts at the final occurrence, which is
            // the suffix matched by EndsWith.
            string p = Application.dataPath.EndsWith("/Data") ? Application.dataPath.Substring(0, Application.dataPath.LastIndexOf("/Data")) : Application.dataPath;
            // The folder is chosen by the platform setting, not the runtime platform. On Android,
            // dataPath is the .apk path, and the "!" separates the archive from the entry inside
            // it. For example, "/x/game.apk" becomes "/x/game.apk!/assets/packages_android/".
            string initPath = p + (MoeOfLegends.Util.settingMan.platform == SettingMan.Platform.IOS ? ("/packages_ios/") : ("!/assets/packages_android/"));

            Debug.Log("initPath: " + initPath);
            Debug.Log("resURL: " + resURL);

            // The bundle name depends on the current language. For example, a resURL ending in
            // "/res/" with lang "cn" gives ".../res/conf_cn.unity3d". resURL must therefore end
            // with a separator.
            string fullUrl = resURL + "conf_" + MoeOfLegends.Util.gameMan.lang + ".unity3d";

            Debug.Log("fullUrl: " + fullUrl);

            WWW www;
            // Remote URLs get a version query set to the current time in milliseconds, so every
            // request has a different URL and no cached copy under an earlier URL is reused.
            if (fullUrl.StartsWith("http"))
            {
                www = new WWW(string.Format("{0}?version={1}", fullUrl, MoeOfLegends.Util.dateTimeToUnixTimeInMillis(System.DateTime.Now)));
            }
            else if (System.IO.File.Exists(fullUrl.Substring(8)))
            {
                www = new WWW(MoeOfLegends.Util.escapeURL(fullUrl));
            }
            else
            {
                // Android get dir or file
                // the jar:file is used for retriving asset bundle 
                // in .apk compressed file format fromassets folder of the android project
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    // When resURL gives no usable file, the copy shipped with the app is read. On
                    // an iPhone player it is read through a plain file URL under initPath.
                    www = new WWW(MoeOfLegends.Util.escapeURL("file:///" + initPath + "conf_" + MoeOfLegends.Util.gameMan.lang + ".unity3d"));
                }
                else
                {
                    // On any other runtime platform, the packaged copy is read from inside the
                    // archive through a jar:file URL built from initPath.
                    www = new WWW(MoeOfLegends.Util.escapeURL("jar:file:///" + initPath + "conf_" + MoeOfLegends.Util.gameMan.lang + ".unity3d"));
                }
            }

            yield return www;

            // On error, no table is touched. Each one keeps whatever state it had, and
            // isInitialized stays false.
            if (www.error == null)
            {
                // Each line loads one named asset from the bundle and hands it to the matching
                // table's loadFromAsset. loadConfigureFromWWW catches and logs its own failures,
                // and its bool result is ignored here. So a missing or broken table does not stop
                // the others, and initialization is still marked as done.
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "player_combat_score", this.playerCombatScoreConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "player_guide", this.playerGuideConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "player_func_unlock", this.playerFuncUnlockConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "area_mine", this.areaMineConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "area_tips", this.areaTipsConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "area_npc", this.areaNpcConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "token_alchemy", this.tokenAlchemyConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "cooldown_price", this.cdPriceConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_base", this.invBaseConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_set", this.invSetConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_equip", this.invEquipConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_gem", this.invGemConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_refinement_star_rate", this.invRefinementStarRateConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_refinement_attribute", this.invRefinementAttributeConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_refinement_attribute_rate", this.invRefinementAttributeRateConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_strengthen_attribute", this.invStrengthenAttributeConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_strengthen_price", this.invStrengthenPriceConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_formula", this.invFormulaConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_formula_unlock", this.invFormulaUnlockConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_shop", this.invShopConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_slot_price", this.invSlotPriceConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_loot", this.invLootConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_check_in_reward", this.invCheckInRewardConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_duration_giftbag", this.invDurationGiftbagConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_material_trace", this.invMtrlTraceConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "inv_giftbag", this.invGiftbagConf.loadFromAsset);                
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "fight_buff", this.fightBuffConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "skill_resource", this.skillResourceConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "skill_action", this.skillActionConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "skill_learn", this.skillLearnConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "scene_resource", this.sceneResourceConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "scene_ruin", this.sceneRuinConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "scene_world_boss", this.sceneWorldBossConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "scene_dialogue", this.sceneDialogueConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "mob_levelup", this.mobLevelupConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "mob_resource", this.mobResourceConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "mob_hero", this.mobHeroConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "mob_party", this.mobPartyConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "pet_exp_revert", this.petExpRevertConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "pet_levelup", this.petLevelupConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "pet_levelup_price", this.petLevelupPriceConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "pet_upgrade", this.petUpgradeConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "pet_upgrade_star", this.petUpgradeStarConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "pet_group", this.petGroupConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "challenge_chapter", this.challengeChapterConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "challenge_team", this.challengeTeamConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "challenge_star_reward", this.challengeStarRewardConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "quest_base", this.questBaseConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "quest_wanted_reward", this.questWantedRewardConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "quest_achievement", this.questAchievementConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "arena_single_reward", this.arenaSingleRewardConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "player_vip", this.playerVipConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "player_faq", this.playerFaqConf.loadFromAsset);
                MoeOfLegends.Util.confMan.loadConfigureFromWWW(www, "player_notice", this.playerNoticeConf.loadFromAsset);

                // Unload(true) also destroys every object loaded from the bundle, including the
                // assets just passed to loadFromAsset. The tables must therefore have copied what
                // they need during that call. A table that still holds an asset reference would
                // find it destroyed.
                www.assetBundle.Unload(true);
                www.Dispose();

                // Frees the memory left by the bundle and the parsed assets. UnloadUnusedAssets
                // starts an asynchronous operation, which is not awaited here before the
                // collection runs.
                Resources.UnloadUnusedAssets();
                System.GC.Collect();

                this.isInitialized = true;
            }
            else
            {
                // Only a log entry is written. Since isInitialized is still false, onComplete runs
                // next and the caller can retry.
                Debug.LogError(string.Format("load conf.unity3d failed. Error: {0}", www.error));
            }
        }

        // Reached on every path that does not throw: already initialized, loaded, or failed. A
        // null onComplete throws here.
        onComplete();
    }

    /// <summary>
    /// The table objects are created once with the component and are never replaced, because the
    /// fields are readonly. Loading calls loadFromAsset on these same instances, so any reference
    /// taken earlier stays valid after initialize.
    /// </summary>
    public readonly PlayerGuideConf playerGuideConf = new PlayerGuideConf();
    public readonly PlayerFuncUnlockConf playerFuncUnlockConf = new PlayerFuncUnlockConf();
    public readonly PlayerCombatScoreConf playerCombatScoreConf = new PlayerCombatScoreConf();

    public readonly AreaMineConf areaMineConf = new AreaMineConf();
    public readonly AreaTipsConf areaTipsConf = new AreaTipsConf();
    public readonly AreaNpcConf areaNpcConf = new AreaNpcConf();
    public readonly TokenAlchemyConf tokenAlchemyConf = new TokenAlchemyConf();
    public readonly CooldownPriceConf cdPriceConf = new CooldownPriceConf();

    public readonly InvBaseConf invBaseConf = new InvBaseConf();
    public readonly InvSetConf invSetConf = new InvSetConf();
    public readonly InvEquipConf invEquipConf = new InvEquipConf();
    public readonly InvGemConf invGemConf = new InvGemConf();
    public readonly InvRefinementStarRateConf invRefinementStarRateConf = new InvRefinementStarRateConf();
    public readonly InvRefinementAttributeConf invRefinementAttributeConf = new InvRefinementAttributeConf();
    public readonly InvRefinementAttributeRateConf invRefinementAttributeRateConf = new InvRefinementAttributeRateConf();
    public readonly InvStrengthenAttributeConf invStrengthenAttributeConf = new InvStrengthenAttributeConf();
    public readonly InvStrengthenPriceConf invStrengthenPriceConf = new InvStrengthenPriceConf();
    public readonly InvFormulaConf invFormulaConf = new InvFormulaConf();
    public readonly InvFormulaUnlockConf invFormulaUnlockConf = new InvFormulaUnlockConf();
    public readonly InvShopConf invShopConf = new InvShopConf();
    public readonly InvSlotPriceConf invSlotPriceConf = new InvSlotPriceConf();
    public readonly InvLootConf invLootConf = new InvLootConf();
    public readonly InvCheckInRewardConf invCheckInRewardConf = new InvCheckInRewardConf();
    public readonly InvDurationGiftbagConf invDurationGiftbagConf = new InvDurationGiftbagConf();
    public readonly InvMaterialTraceConf invMtrlTraceConf = new InvMaterialTraceConf();
    public readonly InvGiftbagConf invGiftbagConf = new InvGiftbagConf();
    
    public readonly FightBuffConf fightBuffConf = new FightBuffConf();
    public readonly SkillResourceConf skillResourceConf = new SkillResourceConf();
    public readonly SkillActionConf skillActionConf = new SkillActionConf();
    public readonly SkillLearnConf skillLearnConf = new SkillLearnConf();
    public readonly SceneResourceConf sceneResourceConf = new SceneResourceConf();
    public readonly SceneRuinConf sceneRuinConf = new SceneRuinConf();
    public readonly SceneWorldBossConf sceneWorldBossConf = new SceneWorldBossConf();
    public readonly SceneDialogueConf sceneDialogueConf = new SceneDialogueConf();

    public readonly MobLevelupConf mobLevelupConf = new MobLevelupConf();
    public readonly MobResourceConf mobResourceConf = new MobResourceConf();
    public readonly MobHeroConf mobHeroConf = new MobHeroConf();
    public readonly MobPartyConf mobPartyConf = new MobPartyConf();

    public readonly PetExpRevertConf petExpRevertConf = new PetExpRevertConf();
    public readonly PetLevelupConf petLevelupConf = new PetLevelupConf();
    public readonly PetLevelupPriceConf petLevelupPriceConf = new PetLevelupPriceConf();
    public readonly PetUpgradeConf petUpgradeConf = new PetUpgradeConf();
    public readonly PetUpgradeStarConf petUpgradeStarConf = new PetUpgradeStarConf();
    public readonly PetGroupConf petGroupConf = new PetGroupConf();

    public readonly ChallengeChapterConf challengeChapterConf = new ChallengeChapterConf();
    public readonly ChallengeTeamConf challengeTeamConf = new ChallengeTeamConf();
    public readonly ChallengeStarRewardConf challengeStarRewardConf = new ChallengeStarRewardConf();

    public readonly QuestBaseConf questBaseConf = new QuestBaseConf();
    public readonly QuestWantedRewardConf questWantedRewardConf = new QuestWantedRewardConf();
    public readonly QuestAchievementConf questAchievementConf = new QuestAchievementConf();
    public readonly ArenaSingleRewardConf arenaSingleRewardConf = new ArenaSingleRewardConf();

    public readonly PlayerVipConf playerVipConf = new PlayerVipConf();
    public readonly PlayerFaqConf playerFaqConf = new PlayerFaqConf();
    public readonly PlayerNoticeConf playerNoticeConf = new PlayerNoticeConf();

    /// <summary>
    /// Registers this component as the shared instance that initialize and other code use. If
    /// several ConfMan components exist, the one whose Awake runs last is the one registered.
    /// </summary>
    void Awake()
    {
        MoeOfLegends.Util.confMan = this;
    }

    /// <summary>
    /// Rejects an asset with zero bytes, logging it and returning false. Otherwise it passes the
    /// decoded text to loadAction. Any exception thrown by loadAction reaches the caller.
    /// </summary>
    private bool loadConfigureFromTextAsset(TextAsset confData, System.Action<string> loadAction)
    {
        if (confData.bytes.Length > 0)
        {
            loadAction(confData.text);
            return true;
        }
        Debug.LogError("Configure data is corrupted.");
        return false;
    }

    /// <summary>
    /// Always returns true. Any exception thrown by loadAction propagates to the caller, and
    /// loadConfigureFromWWW catches it.
    /// </summary>
    private bool loadConfigureFromAsset(Object confData, System.Action<Object> loadAction)
    {
        loadAction(confData);
        return true;
    }

    /// <summary>
    /// Loads a text table from a Resources folder by path. If the path is missing or does not hold
    /// a TextAsset, the cast yields null, and the method logs the path and returns false. Otherwise
    /// the empty-data check in loadConfigureFromTextAsset decides the result.
    /// </summary>
    private bool loadConfigureFromResource(string resPath, System.Action<string> loadAction)
    {
        TextAsset confData = Resources.Load(resPath, typeof(TextAsset)) as TextAsset;
        if (confData != null)
        {
            return this.loadConfigureFromTextAsset(confData as TextAsset, loadAction);
        }
        Debug.LogError(string.Format("Can't load \"{0}\" as TextAsset.", resPath));
        return false;
    }

    /// <summary>
    /// Never throws. It returns true only when the named asset exists and loadAction completes. A
    /// missing asset, an exception from the bundle, and an exception from the table's loadFromAsset
    /// each log the table name and return false.
    /// </summary>
    private bool loadConfigureFromWWW(WWW www, string confName, System.Action<Object> loadAction)
    {
        try
        {
            // Reads the asset by name from the downloaded bundle. If the download produced no
            // bundle, the resulting exception is caught below and reported separately for each
            // table.
            Object confData = www.assetBundle.Load(confName);
            if (confData != null)
            {
                return this.loadConfigureFromAsset(confData, loadAction);
            }
            Debug.LogError(string.Format("Can't load \"{0}\" as Asset.", confName));
            return false;
        }
        catch (System.Exception e)
        {
            Debug.LogError(string.Format("load {0} configure failed.\nException: {1}", confName, e.ToString()));
            return false;
        }
    }
}
