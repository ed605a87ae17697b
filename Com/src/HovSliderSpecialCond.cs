/*
 * Wraps a HovSliderFerryConfig with two predicates that take an int node index and together decide
 * when sliding stops.
 */
using System;


public struct HovSliderSpecialCond
{
    /// <summary>上一个传送节点的检测</summary>
    public Func<int, bool> lastFerryDetection;

    /// <summary>下一个传送节点的检测</summary>
    /// <remarks>上一个传送节点返回真，且下一个传送节点返回假时，终止传送</remarks>
    public Func<int, bool> newFerryDetection;

    /// <summary>滑动的基础配置</summary>
    public HovSliderFerryConfig hovSliderFerryConfig;
}
