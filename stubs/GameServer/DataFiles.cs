// Part of the game-server stand-in (no game rules are rebuilt here): the plain data files beside
// the server. data/<ClassName>.json holds property values of a protocol class by name; they are
// filled into a fresh instance with Newtonsoft.Json, which goes through the class's setters, so
// every value given is written by the class's own Thrift Write. A string value that is exactly
// "$name" is replaced by a value of the connection's state (see Server.templateValues). Files may
// hold // and /* */ comments. They are read on every use, so an edit takes effect on the next
// message.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed class DataFiles
    {
        private readonly string dir;
        private readonly Action<string> log;

        public DataFiles(string dir, Action<string> log)
        {
            this.dir = dir;
            this.log = log;
        }

        public string directory { get { return dir; } }

        public string pathOf(string fileName)
        {
            return Path.Combine(dir, fileName);
        }

        /// <summary>The parsed file with the template values put in; null when the file is absent.</summary>
        public JToken read(string fileName, IDictionary<string, JToken> values)
        {
            string path = pathOf(fileName);
            if (!File.Exists(path)) {
                return null;
            }
            JToken root;
            try {
                root = JToken.Parse(File.ReadAllText(path), new JsonLoadSettings { CommentHandling = CommentHandling.Ignore });
            } catch (JsonException e) {
                warn("data file " + path + " is not JSON: " + e.Message);
                return null;
            }
            return substitute(root, values);
        }

        public string readText(string fileName)
        {
            string path = pathOf(fileName);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        /// <summary>Sets the properties data/<class name>.json (or data/<fileName>.json) names; false when there is no such file.</summary>
        public bool fill(object target, IDictionary<string, JToken> values, string fileName = null)
        {
            JObject obj = read((fileName ?? target.GetType().Name) + ".json", values) as JObject;
            if (obj == null) {
                return false;
            }
            populate(target, obj);
            return true;
        }

        public void populate(object target, JObject obj)
        {
            var settings = new JsonSerializerSettings {
                MissingMemberHandling = MissingMemberHandling.Error,
                ObjectCreationHandling = ObjectCreationHandling.Replace,
                Error = (sender, args) => {
                    warn(string.Format("{0}: {1}", target.GetType().Name, args.ErrorContext.Error.Message));
                    args.ErrorContext.Handled = true;
                },
            };
            using (JsonReader reader = obj.CreateReader()) {
                JsonSerializer.Create(settings).Populate(reader, target);
            }
        }

        /// <summary>Gives every list property that is still null an empty list, all the way down, so a
        /// bare reply never hands the client a null list.</summary>
        public static void fillEmptyLists(object target)
        {
            fillEmptyLists(target, 0);
        }

        private static void fillEmptyLists(object target, int depth)
        {
            if (target == null || depth > 8) {
                return;
            }
            foreach (PropertyInfo p in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)) {
                if (!p.CanRead || p.GetIndexParameters().Length > 0) {
                    continue;
                }
                Type t = p.PropertyType;
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
                    object list = p.GetValue(target);
                    if (list == null && p.CanWrite) {
                        p.SetValue(target, Activator.CreateInstance(t));
                    } else if (list != null) {
                        foreach (object item in (IList)list) {
                            if (item is Thrift.Protocol.TBase) {
                                fillEmptyLists(item, depth + 1);
                            }
                        }
                    }
                } else if (typeof(Thrift.Protocol.TBase).IsAssignableFrom(t)) {
                    fillEmptyLists(p.GetValue(target), depth + 1);
                }
            }
        }

        private static JToken substitute(JToken token, IDictionary<string, JToken> values)
        {
            if (values == null) {
                return token;
            }
            if (token.Type == JTokenType.String) {
                string s = (string)token;
                JToken v;
                if (s.Length > 1 && s[0] == '$' && values.TryGetValue(s.Substring(1), out v)) {
                    return v.DeepClone();
                }
                return token;
            }
            if (token is JObject) {
                var o = new JObject();
                foreach (JProperty p in ((JObject)token).Properties()) {
                    o[p.Name] = substitute(p.Value, values);
                }
                return o;
            }
            if (token is JArray) {
                var a = new JArray();
                foreach (JToken item in (JArray)token) {
                    a.Add(substitute(item, values));
                }
                return a;
            }
            return token;
        }

        private void warn(string message)
        {
            if (log != null) {
                log("warning: " + message);
            }
        }
    }
}
