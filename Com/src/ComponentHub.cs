/*
 * A MonoBehaviour that only holds data: a flat list of components, plus named groups that each
 * keep their own component list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ComponentHub : MonoBehaviour {

    [HideInInspector]
    public List<Component> compList = new List<Component>();
    [HideInInspector]
    public List<TypeGroup> typeGroupList = new List<TypeGroup>();

    public class TypeGroup
    {
        public string name;
        public List<Component> compList = new List<Component>();
    }

}
