// A second start in the same process (the tests' restart) must begin as a new player process would: the game's
// static fields go back to the values they had when their classes were first loaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace Player
{
    static class Statics
    {
        static List<(FieldInfo, object)> s_Initial;

        static IEnumerable<FieldInfo> Fields()
        {
            foreach (Type t in typeof(BBase).Assembly.GetTypes())
            {
                if (t.ContainsGenericParameters) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral) yield return f;
            }
        }

        /// <summary>The first time: notes each static's first value. Later: puts every static back to it.</summary>
        public static void Reset()
        {
            if (s_Initial == null)
            {
                s_Initial = new List<(FieldInfo, object)>();
                foreach (FieldInfo f in Fields())
                {
                    object v = f.GetValue(null);
                    s_Initial.Add((f, v is ICollection c && c.Count > 0 ? null : v));
                }
                return;
            }
            foreach ((FieldInfo f, object v) in s_Initial)
            {
                if (f.IsInitOnly) { if (f.GetValue(null) is IDictionary d) d.Clear(); else if (f.GetValue(null) is IList l && !l.IsFixedSize) l.Clear(); continue; }
                if (v is IDictionary vd) vd.Clear();
                else if (v is IList vl && !vl.IsFixedSize) vl.Clear();
                f.SetValue(null, v);
            }
        }
    }
}
