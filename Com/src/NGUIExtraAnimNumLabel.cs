/*
 * Shows a number on a label that counts toward a target over time. The set methods fix start and
 * end values and derive an unsigned per-second speed from the gap, the duration and the rise or
 * fall factor. FixedUpdate then steps the shown value toward the end, clamps it there and rewrites
 * the label. A second label shows the signed change, colored by direction. Initialization parses
 * the label's text as the starting value.
 */
using UnityEngine;
[AddComponentMenu("NGUIExtra/AnimNumLabel")]
public class NGUIExtraAnimNumLabel : NGUIExtraComponent {
    public UILabel label;
    public UILabel animLabel;
    [HideInInspector]
    public string prefixString = string.Empty;
    public string formatString = "{0:0}";
    public Color positiveColor = new Color32(130, 236, 116, 0xFF);
    public Color negativeColor = new Color32(239, 77, 77, 0xFF);
    public float riseSpeedFactor = 1.6f;
    public float fallSpeedFactor = 1.0f;
    /// <summary>
    /// animSource is the value currently shown and animTarget is where it is heading. animSpeed is
    /// an unsigned rate per second; the direction comes from comparing the two.
    /// </summary>
    private float animSource;
    private float animTarget;
    private float animSpeed;
    /// <summary>
    /// Color of the change label, saved on disable and restored fully transparent on enable. Before
    /// any disable it is transparent black.
    /// </summary>
    private Color disableColMark;
    
    
    public float currValue {
        get { return animSource; }
    }
    
    public float getAnimSource(){
        return animSource;
    }
    
    public float getAnimTarget(){
        return animTarget;
    }
    
    /// <summary>
    /// Setting both ends equal leaves FixedUpdate nothing to animate, so the label shows the value
    /// at once.
    /// </summary>
    public void setValue(float value){
        animSource = value;
        animTarget = value;
        if(label != null){
            label.text = string.Format(prefixString + formatString, value);
        }
    }
    
    public void setAnimSourceValue(float value, float animTime = 5.0f){
        if(animTarget != animSource){
            animSource = animTarget;
        }
        animSource = value;
        float delta = animTarget - animSource;
        if(Mathf.Abs(delta) <= float.Epsilon){
            return;
        }
        if(animLabel != null){
            if(delta > float.Epsilon){
                animLabel.color = positiveColor;
            }else{
                animLabel.color = negativeColor;
            }
        }
        animSpeed = calcAnimSpeed(animTime, delta);
    }
    
    /// <summary>
    /// A running animation is first snapped to its end, so the new one starts there. Example:
    /// source 10 heading to 50 with new value 30 gives source 50, delta -20 and speed 20 / 5 * 1.0
    /// = 4 per second, and the change label shows -20.
    /// </summary>
    public void setAnimTargetValue(float value, float animTime = 5.0f){
        if (animTarget != animSource){
            animSource = animTarget;
        }
        animTarget = value;
        float delta = animTarget - animSource;
        if (Mathf.Abs(delta) <= float.Epsilon){
            label.text = string.Format(prefixString + formatString, animTarget);
            return;
        }
        animSpeed = calcAnimSpeed(animTime, delta);
        if((animLabel != null) && (animLabel))
        {
            if(delta > float.Epsilon){
                animLabel.color = positiveColor;
            }else{
                animLabel.color = negativeColor;
            }
            animLabel.text = (delta >= 0 ? "+" : string.Empty) + string.Format(prefixString + formatString, delta);
            UITweener[] anims = null;

            // The main label's tweeners replay only on an increase; the change label's tweeners
            // always replay.
            if (animSource < value)
            {
                anims = label.GetComponentsInChildren<UITweener>();
                for (int i = 0; i < anims.Length; i++)
                {
                    anims[i].ResetToBeginning();
                    anims[i].Play(true);
                }
            }
            anims = animLabel.GetComponentsInChildren<UITweener>();
            for (int i = 0; i < anims.Length; i++)
            {
                anims[i].ResetToBeginning();
                anims[i].Play(true);
            }
        }
    }
    
    /// <summary>
    /// Example: delta 60 over 5 seconds is 12, and the rise factor 1.6 makes it 19.2. A zero
    /// animTime yields infinity, so FixedUpdate reaches the target in one step through its clamp.
    /// </summary>
    private float calcAnimSpeed(float animTime, float delta){
        float _animSpeed = delta / animTime;
        float retSpeed = System.Math.Abs(_animSpeed);
        if(_animSpeed < 0f){ // 减
            retSpeed *= fallSpeedFactor;
        }else if(_animSpeed > 0f){ // 加
            retSpeed *= riseSpeedFactor;
        }
        return retSpeed;
    }
    
    void OnEnable(){
        if(animLabel != null){
            animLabel.color = OtherExMethod.Set(disableColMark, ColSet.A, 0f);
        }
    }
    void OnDisable(){
        if(animLabel != null){
            disableColMark = animLabel.color;
        }
    }
    
    
    protected override void initialize(){
        base.initialize();
        if(label == null){
            label = GetComponent<UILabel>();
        }
        if(label != null){
            try{
                animSource = animTarget = (float)System.Convert.ToDouble(label.text);
            }catch{
                animSource = 0f;
            }
            animSpeed = 10f;
        }
    }
    
    void FixedUpdate () {
        if (animSource < animTarget){
            animSource += Time.deltaTime * animSpeed;
            if (animSource > animTarget){
                animSource = animTarget;
            }
            if (label != null){
                label.text = string.Format(prefixString + formatString, animSource);
            }
        }else if (animSource > animTarget){
            animSource -= Time.deltaTime * animSpeed;
            if (animSource < animTarget){
                animSource = animTarget;
            }
            if (label != null){
                label.text = string.Format(prefixString + formatString, animSource);
            }
        }
    }
}
