using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Radio group: choose runs the chosen entry's onSelect and the onUnselect of every other entry,
/// so only one of them is left selected. Any object can be chosen: a GameObject, or a component
/// standing for its GameObject, matches the entry registered for that GameObject; choosing
/// something not registered unselects every entry.
/// </summary>
public class SingleSelection
{
    private class Entry
    {
        public GameObject go;
        public Action onSelect;
        public Action onUnselect;
    }

    private readonly List<Entry> entries = new List<Entry>();

    public void add(GameObject go, Action onSelect, Action onUnselect)
    {
        Entry entry = new Entry();
        entry.go = go;
        entry.onSelect = onSelect;
        entry.onUnselect = onUnselect;
        entries.Add(entry);
    }

    public void choose(object target)
    {
        GameObject targetGo = target as GameObject;
        Component targetComponent = target as Component;
        if (targetGo == null && targetComponent != null)
        {
            targetGo = targetComponent.gameObject;
        }

        Entry chosen = null;
        for (int i = 0; i < entries.Count; i++)
        {
            Entry entry = entries[i];
            if (chosen == null && targetGo != null && entry.go == targetGo)
            {
                chosen = entry;
            }
            else if (entry.onUnselect != null)
            {
                entry.onUnselect();
            }
        }

        if (chosen != null && chosen.onSelect != null)
        {
            chosen.onSelect();
        }
    }
}
