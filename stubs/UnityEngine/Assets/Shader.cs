// Stand-in for Unity's Shader: a named shader (nothing is compiled or drawn) and the property
// name ↔ id table materials use.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _byName = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> _ids = new Dictionary<string, int>();
        private static readonly List<string> _names = new List<string>();

        internal Shader()
        {
        }

        // Every shader name the project asks for is taken as built into the player.
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (!_byName.TryGetValue(name, out Shader shader) || !shader)
            {
                shader = new Shader();
                shader.name = name;
                _byName[name] = shader;
            }
            return shader;
        }

        public static int PropertyToID(string name)
        {
            if (!_ids.TryGetValue(name, out int id))
            {
                id = _names.Count + 1;
                _ids[name] = id;
                _names.Add(name);
            }
            return id;
        }

        internal static string PropertyName(int id)
        {
            return id > 0 && id <= _names.Count ? _names[id - 1] : "";
        }
    }
}
