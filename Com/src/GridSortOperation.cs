/*
 * Holds grid-layout settings for items of type T: an origin, a spacing, a count along the other
 * side, an axis choice, and a callback giving extra spacing for a pair of items.
 */
using System;
using UnityEngine;


public struct GridSortOperation<T>
{
    /// <summary>排序中心</summary>
    public Vector2 oriPos;
    /// <summary>排序间隔</summary>
    public Vector2 spacing;

    /// <summary>另一边数量</summary>
    public int otherSideNum;
    /// <summary>沿横轴还是竖轴排序</summary>
    public int hOrVAxis;

    /// <summary>特殊的间隔要求</summary>
    public Func<T, T, Vector2> otherSpacingCond;
}
