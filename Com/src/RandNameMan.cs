/*
 * Holds the random-name configuration, which Start fills by deserializing the JSON text asset into
 * name-pair lists. Awake registers the instance in Util.randNameMan, and OnDestroy clears that
 * reference.
 */
using System;
using MoeOfLegends;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;


public class RandNameMan : MonoBehaviour
{
    [Serializable]
    public sealed class RandomNameConfigure
    {
        [Serializable]
        public sealed class FullName
        {
            public string[] firstNames;
            public string[] lastNames;
        }

        /// <summary>
        /// Starts with two empty slots, but Start replaces the whole configuration object, so the
        /// real length comes from the JSON text.
        /// </summary>
        public FullName[] fullNames = new FullName[2];
    }

    public RandomNameConfigure randNameConf;
    public TextAsset randNameConfTxt;

    internal void Awake()
    {
        Util.randNameMan = this;
    }

    internal void Start()
    {
        readRandomNameConfigure();
    }

    internal void OnDestroy()
    {
        Util.randNameMan = null;
    }

    private void readRandomNameConfigure()
    {
        var settings = new JsonReaderSettings();
        var reader = new JsonReader(randNameConfTxt.text, settings);
        randNameConf = (RandomNameConfigure) reader.Deserialize(typeof (RandomNameConfigure));
    }
}
