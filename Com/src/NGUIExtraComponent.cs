/*
 * Base component that runs initialize from Awake, starting from Start and terminate from
 * OnDestroy. isInitialized guards against a second initialization and lets terminate run only
 * after one. When useI18n is set, the base initialize hands the transform to updateI18nString
 * once. A subclass override that skips base.initialize leaves the flag false, so Start logs an
 * error and OnDestroy skips terminate.
 */
using UnityEngine;

[AddComponentMenu("NGUIExtra/Component")]
public class NGUIExtraComponent : MonoBehaviour {
    protected bool isInitialized;
    protected bool i18nUpdated;
    public bool useI18n = true;
    protected Transform cachedTr;
    protected GameObject cachedGo;
    
    /// <summary>
    /// Falls back to the live transform if read before Awake has filled the cache.
    /// </summary>
    public Transform CachedTr{
        get{
            if(this.cachedTr == null){
                this.cachedTr = transform;
            }
            return this.cachedTr;
        }
    }
    
    public GameObject CachedGo{
        get{
            if(this.cachedGo == null){
                this.cachedGo = gameObject;
            }
            return this.cachedGo;
        }
    }
    
    protected virtual void initialize(){
        if(!isInitialized){
            isInitialized = true;
            if(useI18n && !i18nUpdated){
                MoeOfLegends.Util.nguiExtraMan.updateI18nString(this.transform);
                i18nUpdated = true;
            }
        }
    }
    
    protected virtual void starting(){
        if(isInitialized){
            
        }else{
            Debug.LogError(string.Format("\"{0}\" is starting but not initialized.", name));
        }
    }
    
    protected virtual void terminate(){
        if(isInitialized){
            isInitialized = false;
        }
    }
    
    void Awake(){
        this.cachedTr = transform;
        this.cachedGo = gameObject;
        if (!isInitialized){
            initialize();
        }
    }
    
	void Start(){
        this.starting();
	}
	
    void OnDestroy(){
        if(isInitialized){
            terminate();
        }
    }
}
