// Part of the game-server stand-in (no game rules are rebuilt here): the map from game message
// ids to the game's own Thrift protocol classes, found by reflection over the game assembly, and
// the rule that pairs a request with its reply (X_REQ -> X_RES, FRIEND_SUGGESTION_INFO_REQ ->
// FRIEND_SUGGESTION_NTF, otherwise REQ+1).
using System;
using System.Collections.Generic;
using System.Reflection;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;
using Thrift.Protocol;

namespace GameServer
{
    public static class ProtocolTable
    {
        private static readonly object gate = new object();
        private static Dictionary<int, Type> typeById;
        private static Dictionary<string, Type> typeByName;

        /// <summary>The one request the client codes with a reply that is not named after it.</summary>
        private static readonly Dictionary<GameServerMinorId, GameServerMinorId> specialReplies = new Dictionary<GameServerMinorId, GameServerMinorId> {
            { GameServerMinorId.FRIEND_SUGGESTION_INFO_REQ, GameServerMinorId.FRIEND_SUGGESTION_NTF },
        };

        /// <summary>The protocol class whose constructor presets this minor id; null when there is none.</summary>
        public static Type typeOf(int minorId)
        {
            build();
            Type t;
            return typeById.TryGetValue(minorId, out t) ? t : null;
        }

        /// <summary>A protocol class (message or struct) by its simple name; null when there is none.</summary>
        public static Type typeNamed(string name)
        {
            build();
            Type t;
            return typeByName.TryGetValue(name, out t) ? t : null;
        }

        public static string nameOf(int minorId)
        {
            return Enum.IsDefined(typeof(GameServerMinorId), minorId) ? ((GameServerMinorId)minorId).ToString() : minorId.ToString();
        }

        /// <summary>True for the ids the client sends as requests (their enum name holds _REQ).</summary>
        public static bool isRequest(int minorId)
        {
            return Enum.IsDefined(typeof(GameServerMinorId), minorId) && ((GameServerMinorId)minorId).ToString().Contains("_REQ");
        }

        /// <summary>The id that answers a request: X_REQ gives X_RES (X_REQ2 gives X_RES2).</summary>
        public static int replyOf(int requestId)
        {
            GameServerMinorId special;
            if (specialReplies.TryGetValue((GameServerMinorId)requestId, out special)) {
                return (int)special;
            }
            if (Enum.IsDefined(typeof(GameServerMinorId), requestId)) {
                string name = ((GameServerMinorId)requestId).ToString().Replace("_REQ", "_RES");
                GameServerMinorId reply;
                if (Enum.TryParse(name, out reply)) {
                    return (int)reply;
                }
            }
            return requestId + 1;
        }

        private static void build()
        {
            lock (gate) {
                if (typeById != null) {
                    return;
                }
                var byId = new Dictionary<int, Type>();
                var byName = new Dictionary<string, Type>();
                Assembly asm = typeof(GameServerMinorId).Assembly;
                Type[] types;
                try {
                    types = asm.GetTypes();
                } catch (ReflectionTypeLoadException e) {
                    types = Array.FindAll(e.Types, t => t != null);
                }
                foreach (Type t in types) {
                    if (t.Namespace != typeof(GameServerMinorId).Namespace || !t.IsClass || t.IsAbstract || !typeof(TBase).IsAssignableFrom(t)) {
                        continue;
                    }
                    byName[t.Name] = t;
                    PropertyInfo minor = t.GetProperty("MinorId");
                    if (minor == null || minor.PropertyType != typeof(GameServerMinorId) || t.GetConstructor(Type.EmptyTypes) == null) {
                        continue;
                    }
                    int id = (int)minor.GetValue(Activator.CreateInstance(t));
                    if (id != 0 && !byId.ContainsKey(id)) {
                        byId[id] = t;
                    }
                }
                typeByName = byName;
                typeById = byId;
            }
        }
    }
}
