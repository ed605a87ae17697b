/*
 * Each physics step copies the color field onto the sibling UIWidget, if one was found.
 */
using UnityEngine;

public class NGUIExtraAnimColor : MonoBehaviour {
    private UIWidget uiWidget;
    public Color color;
	
    void Awake(){
        uiWidget = GetComponent<UIWidget>();
    }
    
	void FixedUpdate(){
        if(uiWidget != null){
            uiWidget.color = color;
        }
	}
}
