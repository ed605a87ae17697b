/*
 * A button control over an NGUI UIButton with an optional label, background sprite and frame
 * sprite, where each setter does nothing when its part is unassigned. initialize records the
 * starting background as the enabled artwork, and onEnable then swaps the background between that
 * and the disabled artwork.
 */
using UnityEngine;

[AddComponentMenu("NGUIExtra/Button")]
public class NGUIExtraButton:NGUIExtraControl {
    public UILabel textLab;
	public UISprite backgroundSpr;
    public UISprite frameSpr;
	public UIButton uiButton;
    /// <summary>
    /// With disableSpriteName, this is the artwork onEnable puts on the background while the button
    /// is disabled.
    /// </summary>
    public UIAtlas disableAtlas;
    public string disableSpriteName;
    /// <summary>
    /// Filled from the background in initialize unless the inspector already set either part.
    /// </summary>
    public UIAtlas enableAtlas;
    public string enableSpriteName = null;
    
    
    public void showText(bool show){
        // A button without a label ignores the call, as do the other part setters below.
        if(textLab != null){
           textLab.gameObject.SetActive(show);
        }
    }
    
    public void setText(string text){
        if(textLab != null){
            textLab.text = text;
        }
    }
    
    
	public void showBackground(bool show){
		if(backgroundSpr != null){
			backgroundSpr.gameObject.SetActive(show);
		}
	}
	
    public void setBackground(UIAtlas atlas, string spriteName){
        if(backgroundSpr != null){
            backgroundSpr.atlas = atlas;
			backgroundSpr.spriteName = spriteName;
        }
    }
    
	/// <summary>
	/// Called with no argument, it shows the frame.
	/// </summary>
	public void showFrame(bool show = true){
        if(frameSpr != null){
            frameSpr.gameObject.SetActive(show);
		}
	}
	
    public void setFrame(UIAtlas atlas, string spriteName){
        if (frameSpr != null){
            frameSpr.atlas = atlas;
			frameSpr.spriteName = spriteName;
        }
    }
    
    protected override void initialize(){
        base.initialize();
        // Captures the starting background as the enabled artwork, but only when neither part has
        // been set already.
        if((backgroundSpr != null) && (enableAtlas == null) && (enableSpriteName == null)){
            enableAtlas = backgroundSpr.atlas;
            enableSpriteName = backgroundSpr.spriteName;
        }
    }
    
    /// <summary>
    /// Enabled artwork is restored only when disabled artwork is set up too, so a button with no
    /// disabled sprite keeps whatever it shows.
    /// </summary>
    internal override void onEnable(bool enable){
		if(uiButton != null){
			// The NGUI button is switched first so it stops or resumes taking clicks before the
			// artwork changes.
			uiButton.isEnabled = enable;
		}
        // The base class runs before the sprite swap, so the artwork set below is the last to be
        // applied.
        base.onEnable(enable);
        if(enable){
            if ((backgroundSpr != null) && (disableAtlas != null) && (disableSpriteName != string.Empty)
                && (enableAtlas != null) && (enableSpriteName != null)){
               backgroundSpr.atlas = enableAtlas;
               backgroundSpr.spriteName = enableSpriteName;
            }
        }else{
            if ((backgroundSpr != null) && (disableAtlas != null) && (disableSpriteName != string.Empty)){
               backgroundSpr.atlas = disableAtlas;
               backgroundSpr.spriteName = disableSpriteName;
            }
        }
    }
}
