/*
 * Configures a slide across an array of Transform nodes for a target object, with a direction, a
 * dwell time, and flags that turn the show and fade animations on or off.
 */
using System;
using UnityEngine;


public struct HovSliderFerryConfig
{
    /// <summary>目标对象</summary>
    public object target;
    /// <summary>传送节点</summary>
    public Transform[] tfmArr;

    /// <summary>滑动的方向</summary>
    public int dir;

    /// <summary>停留的时间</summary>
    public float interval;

    /// <summary>是否需要播放显示动画</summary>
    public bool playShowAni;
    /// <summary>是否需要播放消失动画</summary>
    public bool playFadeAni;


    /// <summary>
    /// Same four-callback layout as FerryConfig, pairing each phase action with its completion
    /// callback.
    /// </summary>
    public Action   show;
    public Action   onShowOver;
    public Action   fade;
    public Action   onFadeOver;
}
