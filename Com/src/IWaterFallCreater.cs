/*
 * Exposes a load-more button's position, size and hit rect, a UIScrollView, and a step-wise
 * creation enumerator.
 */
using System.Collections.Generic;
using UnityEngine;


public interface IWaterFallCreater
{
    Vector3 loadingMoreBtnPosition { get; }

    Vector2 loadingMoreBtnWH { get; }

    Rect loadingMoreBtnDetectionRect { get; }

    UIScrollView bagScrollView { get; }

    /// <summary>
    /// The caller advances creation one step per MoveNext and reads each bool from Current.
    /// </summary>
    IEnumerator<bool> getCreateEnumerator();
}
