/*
 * Transform extension methods covering subtree search and listing, ancestor walking, path
 * building, and copying placement from another transform. The searches build on ChildForEach,
 * which visits every descendant depth-first, parent before its children, never tfm itself.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Fenbemex.ExMethod.Collection;

public static partial class TransformExMothod
{
    /// <summary>
    /// One shared instance serves every ToEnumerableT call and is reset to the given transform each
    /// time.
    /// </summary>
    static EnumerableToEnumerableT<Transform> mToEbleT;
    static TransformExMothod()
    {
        mToEbleT = new EnumerableToEnumerableT<Transform>();
    }

    public static IEnumerable<Transform> ToEnumerableT( this Transform tfm )
    {
        return mToEbleT.Reset( tfm );
    }

    public static GameObject FindAllChild( this Transform tfm, string name )
    {
        GameObject result = null;

        // Later matches overwrite earlier ones, so the result is the last match in visit order, or
        // null if none is found.
        tfm.ChildForEach( m =>
        {
            if (m.name == name)
            {
                result = m.gameObject;
            }
        } );

        return result;
    }

    public static T FindAllChild<T>( this Transform tfm ) where T : Component
    {
        T result = null;

        tfm.ChildForEach( m =>
        {
            if (m.GetComponent<T>() != null)
            {
                result = m.GetComponent<T>();
            }
        } );

        return result;
    }

    public static T FindAllChild<T>( this Transform tfm, string name ) where T : Component
    {
        T result = null;

        tfm.ChildForEach( m =>
        {
            if (m.name == name && m.GetComponent<T>() != null)
            {
                result = m.GetComponent<T>();
            }
        } );

        return result;
    }

    public static Transform[] GetArrayAllChild(this Transform tfm, bool hasSelf = false)
    {
        List<Transform> result = new List<Transform>();

        // Self comes first, then descendants in visit order.
        if( hasSelf )
            result.Add( tfm );

        tfm.ChildForEach( m =>
        {
            result.Add( m );
        } );

        return result.ToArray();
    }



    public static GameObject[] FindArrayAllChild( this Transform tfm, string nameFormat, int length )
    {
        GameObject[] result = new GameObject[length];

        // Each pass over the subtree takes any child named for the current index and advances it,
        // so matches may appear in any order; the loop stops when a pass finds none, leaving later
        // slots null. For example, with "item{0}", length 3 and children item1, item0, item2, pass
        // one takes item0 and pass two takes item1 then item2.
        for( int i = 0; i < length; )
        {
            bool hasFind = false;
            tfm.ChildForEach( m =>
            {
                if( i < length && m.name == string.Format( nameFormat, i ) )
                {
                    result[i] = m.gameObject;
                    i++;
                    hasFind = true;
                }
            } );

            if( hasFind == false )
                break;
        }

        return result;
    }

    public static T[] FindArrayAllChild<T>( this Transform tfm, string nameFormat, int length ) where T : Component
    {
        T[] result = new T[length];

        int index = 0;
        // This is a single pass, so names must be met in index order. With children item1, item0,
        // item2, only slot 0 fills and the rest stay null.
        tfm.ChildForEach( m =>
        {
            if( index < length && m.name == string.Format( nameFormat, index ) && m.GetComponent<T>() != null )
            {
                result[index] = m.GetComponent<T>();
                index++;
            }
        } );

        return result;
    }

    public static void Set( this Transform tfm, Transform target )
    {
        // The parent is set first so the local values copied next are in the same parent space as
        // target's.
        tfm.parent = target.parent;
        tfm.Set().SetLocalPSR( target );
    }

    public static TfmSet Set( this Transform tfm )
    {
        return new TfmSet() { tfm = tfm };
    }

    /// <summary>
    /// 获取一个坐标从根到自身的全路径
    /// </summary>
    public static string GetFullPath( this Transform tfm )
    {
        List<string> strList = new List<string>();

        // Collects ancestor names from nearest to farthest, then reverses them to root-first. For
        // C under B under A this gives "A/B" + "/" + "C".
        for( Transform t = tfm.parent; t != null; t = t.parent )
        {
            if( t != null )
                strList.Add( t.name );
        }

        strList.Reverse();

        return strList.ToString( "/" ) + "/" + tfm.name;
    }

    /// <summary>
    /// 对该Transform子节点树中的所有节点进行遍历
    /// </summary>
    public static void ChildForEach( this Transform tfm, Action<Transform> action )
    {
        RecursiveChildTfm( tfm, action );

    }

    public static void ParentForEach( this Transform tfm, Action<Transform> action )
    {
        // Visits tfm and its ancestors but not the root, since the loop stops at the transform
        // with no parent; a root tfm gets no calls.
        for( Transform t = tfm; t.parent != null; t = t.parent )
        {
            action( t );
        }
    }

    static void RecursiveChildTfm( Transform tfm, Action<Transform> action )
    {
        foreach( Transform trans in tfm )
        {
            if( action != null )
            {
                action( trans );
            }
            if( trans.childCount > 0 )
            {
                RecursiveChildTfm( trans, action );
            }
        }
    }
}
