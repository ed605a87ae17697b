/*
 * Loads one fight unit's model, animation clips and three effect asset bundles through
 * asynchronous resource callbacks, then builds pooled effect prefabs in the shared "fight_fx"
 * pool. loadResource starts the downloads. onFXDownloaded stores each bundle in fxAssetBundles by
 * FxIndex and calls unit.onAvatarLoaded when the skill bundle arrives. createFxPools and getBuffFx
 * then read those bundles, so they return nothing until the bundles are present. fxMap caches
 * loaded prefabs by effect name for both skill and buff lookups, and the pools it feeds are shared
 * with FightUnitBuffMan's spawns.
 */
using MoeOfLegends;
using System;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

[RequireComponent(typeof(FightUnit2))]
public class FightUnitResourceLoader : MonoBehaviour
{
    public enum FxIndex
    {
        BUFF,   // buff_fx.unity3d: buff_fx
        COMMON, // common_fx.unity3d: common_fx
        SKILL,  // hero's self skill fx: hero_fx.unity3d: hero_normal_fx & hero_special_fx
        MAX
    }

    protected FightUnit2 unit;
    protected FightThrow throwTemplate;
    /// <summary>
    /// Indexed by FxIndex. An entry stays null until its download callback runs while the Fight2
    /// scene exists.
    /// </summary>
    protected readonly AssetBundle[] fxAssetBundles = new AssetBundle[(int)FxIndex.MAX];
    /// <summary>
    /// Prefabs by effect name. Skill and buff names share this map, so an equal name overwrites the
    /// earlier entry.
    /// </summary>
    protected readonly Dictionary<string, GameObject> fxMap = new Dictionary<string, GameObject>();

    internal void Awake()
    {
        unit = GetComponent<FightUnit2>();
    }

    public void loadResource()
    {
        throwTemplate = Resources.Load("Scenes/Fight2/throw", typeof(FightThrow)) as FightThrow;

        // Summoned units load in the "Small" group, but towers always use "Fight_3D".
        string resGroup = unit.IsSummoned ? "Small" : "Fight_3D";
        if (unit.IsTower)
        {
            resGroup = "Fight_3D";
        }

        Util.resMan.loadResource("prefabs/characters/" + unit.MobResInfo.filename, unit.MobResInfo.objectName, typeof(MOLMob), 0, onModelDownloaded, null, resGroup, true, false);
        Util.resMan.loadResource("prefabs/animations/" + unit.MobResInfo.animFilename, "idle2", typeof(AnimationClip), 0, onAnimationDownloaded, null, resGroup, true, false);
        // The effect bundles are requested through a placeholder object name; only the bundle
        // itself is kept, and the FxIndex travels as userData to onFXDownloaded.
        Util.resMan.loadResource("prefabs/fx/buff_fx.unity3d", "fx_empty", typeof(GameObject), 0, onFXDownloaded, FxIndex.BUFF, resGroup, true, false);
        Util.resMan.loadResource("prefabs/fx/common_fx.unity3d", "fx_empty", typeof(GameObject), 0, onFXDownloaded, FxIndex.COMMON, resGroup, true, false);
        Util.resMan.loadResource("prefabs/fx/" + unit.MobResInfo.fxFilename, "fx_empty", typeof(GameObject), 0, onFXDownloaded, FxIndex.SKILL, resGroup, true, false);
    }

    /// <summary>
    /// Cache lookup only: returns null for any name createFxPools has not loaded.
    /// </summary>
    public GameObject getSkillFx(string fxName)
    {
        if (fxMap.ContainsKey(fxName))
        {
            return fxMap[fxName];
        }

        return null;
    }

    /// <summary>
    /// Loads lazily on a cache miss and pools three instances. Only a successful load is cached, so
    /// a failed name is retried and logged again on each call.
    /// </summary>
    public GameObject getBuffFx(string fxName)
    {
        if (fxMap.ContainsKey(fxName))
        {
            return fxMap[fxName];
        }

        GameObject result = loadBuffFx(fxName);
        if (result == null)
        {
            Debug.LogError(string.Format("Can't load buff FX \"{0}\".", fxName));
        }
        else
        {
            createPrefabPool(result, 3);
            fxMap[fxName] = result;
        }

        return result;
    }

    /// <summary>
    /// Builds pools for the death effect and then for the normal, special and random skills.
    /// RandomSkillResInfo is read at the same index as RandomSkillActInfo, and null random slots
    /// are skipped.
    /// </summary>
    internal void createFxPools()
    {
        this.createDeadFxPool();

        this.createSkillFxPools(unit.NormalSkillActInfo, unit.NormalSkillResInfo);

        if (unit.SpecialSkillActInfo != null) // hero must have a special skill
        {
            this.createSkillFxPools(unit.SpecialSkillActInfo, unit.SpecialSkillResInfo);
        }

        for (int i = 0; i < unit.RandomSkillActInfo.Length; ++i)
        {
            if (unit.RandomSkillActInfo[i] != null)
            {
                this.createSkillFxPools(unit.RandomSkillActInfo[i], unit.RandomSkillResInfo[i]);
            }
        }
    }

    /// <summary>
    /// If the template is missing, the load is retried once before returning null, so callers must
    /// handle a null throw.
    /// </summary>
    public FightThrow createThrow(Vector3 position, Quaternion rotation)
    {
        if (throwTemplate != null)
        {
            return UnityEngine.Object.Instantiate(throwTemplate, position, rotation) as FightThrow;
        }
        else
        {
            Debug.LogError(string.Format("{0} try to create throw but no template.", unit));

            throwTemplate = Resources.Load("Scenes/Fight2/throw", typeof(FightThrow)) as FightThrow;
            if (throwTemplate != null)
            {
                return UnityEngine.Object.Instantiate(throwTemplate, position, rotation) as FightThrow;
            }
            else
            {
                return null;
            }
        }
    }
    
    protected void createDeadFxPool()
    {
        GameObject go = loadSkillFx("fx_dead");
        if (go == null)
        {
            Debug.LogError("Can't load cast FX \"fx_dead\".");
        }
        else
        {
            createPrefabPool(go, 2);
            fxMap["fx_dead"] = go;
        }
    }

    /// <summary>
    /// Each non-empty effect name is loaded and pooled with two preloaded instances. A name that
    /// fails to load is logged and left out of fxMap.
    /// </summary>
    protected void createSkillFxPools(SkillActionConf.Info skillActInfo, SkillResourceConf.Info skillResInfo)
    {
        //=== Cast FX ===//
        if (skillResInfo.castFX != string.Empty)
        {
            GameObject go = loadSkillFx(skillResInfo.castFX);
            if (go == null)
            {
                Debug.LogError(string.Format("Can't load cast FX \"{0}\".", skillResInfo.castFX));
            }
            else
            {
                createPrefabPool(go, 2);
                fxMap[skillResInfo.castFX] = go; //Will remap item if skillResInfo.castFX is fx_dead.
            }
        }

        //=== Hand FX ===//
        if (skillResInfo.handFX != string.Empty)
        {
            GameObject go = loadSkillFx(skillResInfo.handFX);
            if (go == null)
            {
                Debug.LogError(string.Format("Can't load hand FX \"{0}\".", skillResInfo.handFX));
            }
            else
            {
                createPrefabPool(go, 2);
                fxMap[skillResInfo.handFX] = go; //Will remap item if skillResInfo.handFX is fx_dead.
            }
        }
        
        //=== Hit FX ===//
        if (skillResInfo.hitFX != string.Empty)
        {
            GameObject go = loadSkillFx(skillResInfo.hitFX);
            if (go == null)
            {
                Debug.LogError(string.Format("Can't load hit FX \"{0}\".", skillResInfo.hitFX));
            }
            else
            {
                createPrefabPool(go, 2);
                fxMap[skillResInfo.hitFX] = go; //Will remap item if skillResInfo.hitFX is fx_dead.
            }
        }

        //=== Throw FX ===//
        if (skillResInfo.throwFX != string.Empty)
        {
            GameObject go = loadSkillFx(skillResInfo.throwFX);
            if (go == null)
            {
                Debug.LogError(string.Format("Can't load throw FX \"{0}\".", skillResInfo.throwFX));
            }
            else
            {
                createPrefabPool(go, 2);
                fxMap[skillResInfo.throwFX] = go; //Will remap item if skillResInfo.throwFX is fx_dead.
            }
        }

        //=== Buff FX ===//
        int[,] effect = new int[,]
        {
            { skillActInfo.effect1Type, skillActInfo.effect1Param1 },
            { skillActInfo.effect2Type, skillActInfo.effect2Param1 },
            { skillActInfo.effect3Type, skillActInfo.effect3Param1 },
            { skillActInfo.effect4Type, skillActInfo.effect4Param1 },
            { skillActInfo.effect5Type, skillActInfo.effect5Param1 },
        };

        // Each ADD_BUFF effect slot carries the buff code in param1. Its buff effect is pooled now
        // so the spawn in addBuff finds a ready pool.
        for (int i = 0; i < effect.GetLength(0); ++i)
        {
            if (effect[i, 0] == (int)FightEffect.EffectType.ADD_BUFF)
            {
                FightBuffConf.Info fightBuffInfo = Util.confMan.fightBuffConf.getInfoById(effect[i, 1]);

                createBuffFxPool(fightBuffInfo);
            }
        }
    }

    protected void createBuffFxPool(FightBuffConf.Info fightBuffInfo)
    {
        //=== Buff FX ===//
        if (fightBuffInfo.fxObjectName != string.Empty)
        {
            GameObject prefab = loadBuffFx(fightBuffInfo.fxObjectName);
            if (prefab == null)
            {
                Debug.LogError(string.Format("Can't load buff FX \"{0}\".", fightBuffInfo.fxObjectName));
            }
            else
            {
                createPrefabPool(prefab, 3);
                fxMap[fightBuffInfo.fxObjectName] = prefab;
            }
        }
    }

    /// <summary>
    /// Creates a pool only when none exists for this prefab transform, so repeated names or shared
    /// prefabs never create a second pool. With cullDespawned off, despawned instances are kept,
    /// and limitInstances off means no instance cap.
    /// </summary>
    protected void createPrefabPool(GameObject go, int preloadAmount = 2)
    {
        if (go != null && PoolManager.Pools["fight_fx"].GetPrefabPool(go.transform) == null)
        {
            PrefabPool prefabPool = new PrefabPool(go.transform);
            prefabPool.preloadAmount = preloadAmount;
            prefabPool.cullDespawned = false;
            prefabPool.cullAbove = 6;
            prefabPool.cullDelay = 60;
            prefabPool.cullMaxPerPass = 2;
            prefabPool.limitInstances = false;
            prefabPool.limitAmount = 0;

            PoolManager.Pools["fight_fx"].CreatePrefabPool(prefabPool);
        }
    }

    /// <summary>
    /// Needs both the skill and common bundles. It searches the hero's own bundle first, then the
    /// common bundle. Whichever bundle supplies the asset, it is renamed to the hero's fx file
    /// name, a bar and the effect name.
    /// </summary>
    protected GameObject loadSkillFx(string fxName)
    {
        if (fxAssetBundles[(int)FxIndex.SKILL] == null
            || fxAssetBundles[(int)FxIndex.COMMON] == null)
        {
            return null;
        }

        UnityEngine.Object asset = fxAssetBundles[(int)FxIndex.SKILL].Load(fxName, typeof(GameObject));
        if (asset == null)
        {
            asset = fxAssetBundles[(int)FxIndex.COMMON].Load(fxName, typeof(GameObject));
        }
        else
        {
            asset.name = unit.MobResInfo.fxFilename + "|" + fxName;
        }

        if (asset == null)
        {
            return null;
        }

        asset.name = unit.MobResInfo.fxFilename + "|" + fxName;

        return asset as GameObject;
    }

    /// <summary>
    /// Reads only the buff bundle and renames the asset to the plain effect name; returns null
    /// until that bundle is stored.
    /// </summary>
    protected GameObject loadBuffFx(string fxName)
    {
        if (fxAssetBundles[(int)FxIndex.BUFF] == null)
        {
            return null;
        }

        UnityEngine.Object asset = fxAssetBundles[(int)FxIndex.BUFF].Load(fxName, typeof(GameObject));
        if (asset == null)
        {
            return null;
        }

        asset.name = fxName;

        return asset as GameObject;
    }

    /// <summary>
    /// Calls with progress below 1 are ignored. A finished load is used only while the Fight2 scene
    /// exists. Any previous model is destroyed before the new clone replaces unit.Mob, and the
    /// clone starts inactive.
    /// </summary>
    protected void onModelDownloaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, Type type, int version, object userData, string resGroup, float progress, string error)
    {
        if (progress >= 1.0f)
        {
            if (asset != null)
            {
                if (Util.sceneMan.hasScene(SceneMan.SceneType.Fight2))
                {
                    if(unit.Mob != null && unit.Mob.CachedGo)
                    {
                        UnityEngine.Object.Destroy(unit.Mob.CachedGo);
                    }

                    unit.Mob = UnityEngine.Object.Instantiate(asset, Vector3.zero, Quaternion.identity) as MOLMob;

                    if (unit.Mob != null)
                    {
                        unit.Mob.name = objectName;
                        unit.Mob.CachedGo.SetActive(false);
                    }
                    else
                    {
                        Debug.LogError("Clone MOLMob failed.");
                    }
                }
            }
            else
            {
                Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
            }
        }
    }

    /// <summary>
    /// Adds every clip in the bundle, not just the requested one, to unit.Mob's animation, so
    /// unit.Mob must already be set when this runs.
    /// </summary>
    protected void onAnimationDownloaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, Type type, int version, object userData, string resGroup, float progress, string error)
    {
        if (progress >= 1.0f)
        {
            AnimationClip animClip = asset as AnimationClip;
            if (animClip != null)
            {
                if (Util.sceneMan.hasScene(SceneMan.SceneType.Fight2))
                {
                    UnityEngine.Object[] assets = assetBundle.LoadAll();
                    for (int i = 0; i < assets.Length; ++i)
                    {
                        AnimationClip animClip2 = assets[i] as AnimationClip;
                        if (animClip2 != null)
                        {
                            unit.Mob.animation.AddClip(animClip2, animClip2.name);
                        }
                    }
                }
            }
            else
            {
                Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
            }
        }
    }

    /// <summary>
    /// The bundle is stored only while the Fight2 scene exists. Arrival of the skill bundle is what
    /// signals unit.onAvatarLoaded.
    /// </summary>
    protected void onFXDownloaded(AssetBundle assetBundle, UnityEngine.Object asset, string url, string objectName, Type type, int version, object userData, string resGroup, float progress, string error)
    {
        if (progress >= 1.0f)
        {
            if (asset != null)
            {
                if (Util.sceneMan.hasScene(SceneMan.SceneType.Fight2))
                {
                    FxIndex index = (FxIndex)userData;

                    this.fxAssetBundles[(int)index] = assetBundle;

                    if (index == FxIndex.SKILL)
                    {
                        unit.onAvatarLoaded();
                    }
                }
            }
            else
            {
                Debug.LogError(string.Format("The asset \"{0}\" from \"{1}\" is null.", objectName, url));
            }
        }
    }
}
