// Stand-in for Unity's Shader: a named shader (nothing is compiled or drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> _byName = new Dictionary<string, Shader>();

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
    }
}
