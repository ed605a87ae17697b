/*
 * Combines hash codes step by step as hash = 31 * hash + next. The fixed-arity overloads start
 * from the first argument's hash while the sequence overloads start from INIT_HASH, so
 * GetHashCode(a, b) and GetHashCode(new[] { a, b }) give different values.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hash计算辅助器
/// </summary>
public class HashHelper
{
    /// <summary>
    /// 初始值
    /// </summary>
    public const int INIT_HASH = 27;
    /// <summary>
    /// 基础值
    /// </summary>
    public const int BASE_HASH = 31;

    public static int GetHashCode<T1, T2>(T1 arg1, T2 arg2)
    {
        // For ints 1 and 2: 31 * 1 + 2 = 33.
        return (BASE_HASH * arg1.GetHashCode()) + arg2.GetHashCode();
    }

    public static int GetHashCode<T1, T2, T3>(T1 arg1, T2 arg2, T3 arg3)
    {
        int hash = arg1.GetHashCode();
        hash = (BASE_HASH * hash) + arg2.GetHashCode();
        return (BASE_HASH * hash) + arg3.GetHashCode();
    }

    public static int GetHashCode<T1, T2, T3, T4>(T1 arg1, T2 arg2, T3 arg3, T4 arg4)
    {
        int hash = arg1.GetHashCode();
        hash = (BASE_HASH * hash) + arg2.GetHashCode();
        hash = (BASE_HASH * hash) + arg3.GetHashCode();
        return (BASE_HASH * hash) + arg4.GetHashCode();
    }

    /// <summary>
    /// 按顺序计算Hash
    /// </summary>
    public static int GetHashCode<T>(T[] list)
    {
        // For int items 1, 2: 27, then 31 * 27 + 1 = 838, then 31 * 838 + 2 = 25980. An empty
        // array gives 27.
        int hash = INIT_HASH;

        foreach (var item in list)
        {
            hash = (BASE_HASH * hash) + item.GetHashCode();
        }

        return hash;
    }

    /// <summary>
    /// 按顺序计算Hash
    /// </summary>
    public static int GetHashCode<T>(IEnumerable<T> list)
    {
        int hash = INIT_HASH;

        foreach (var item in list)
        {
            hash = (BASE_HASH * hash) + item.GetHashCode();
        }

        return hash;
    }

    /// <summary>
    /// 可以计算无序集合的Hash
    /// </summary>
    public static int GetHashCodeForOrderNoMatterCollection<T>(IEnumerable<T> list)
    {
        int hash = INIT_HASH;
        int cnt = 0;

        foreach (var item in list)
        {
            // Summing makes item order irrelevant, and the count is mixed in afterwards. Items 1
            // and 2 in either order give 27 + 1 + 2 = 30, then 31 * 30 + 2 = 932.
            hash += item.GetHashCode();
            cnt++;
        }

        return (BASE_HASH * hash) + cnt.GetHashCode();
    }

    /// <summary>
    /// 累加HashCode
    /// </summary>
    public static int CombineHashCode<T>(int hashCode, T arg)
    {
        // Chaining this from INIT_HASH over items yields the same value as the sequence overloads.
        return (BASE_HASH * hashCode) + arg.GetHashCode();
    }
}
