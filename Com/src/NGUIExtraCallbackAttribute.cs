using System;
using UnityEngine;

/// <summary>
/// NGUI.Extra Callback function
/// Component.SendMessage(string functionName, Object userData)
/// </summary>
public class NGUIExtraCallbackAttribute : System.Attribute {    
    public NGUIExtraCallbackAttribute(object userData=null){
        UserData = userData;
    }

    /// <summary>
    /// UserData of Component.SendMessage(string functionName, Object userData)
    /// </summary> 
    public System.Object UserData {get; set;} 
}
