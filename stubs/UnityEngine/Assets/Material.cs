// Stand-in for Unity's Material: a shader and its property values (textures, colours),
// kept by property name; nothing is drawn. `color` and `mainTexture` are _Color and _MainTex.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Shader _shader;
        private Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
        private Dictionary<string, Color> _colors = new Dictionary<string, Color>();

        // A blank material for a scene's reference: the standard shader, white.
        internal Material() : this(Shader.Find("Standard"))
        {
        }

        public Material(Shader shader)
        {
            _shader = shader;
            name = "";
            _colors["_Color"] = Color.white;
        }

        public Material(Material source)
        {
            _shader = source._shader;
            name = source.name;
            CopyPropertiesFromMaterial(source);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            _textures = new Dictionary<string, Texture>(mat._textures);
            _colors = new Dictionary<string, Color>(mat._colors);
        }

        public void SetTexture(string name, Texture value)
        {
            _textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            return _textures.TryGetValue(name, out Texture t) ? t : null;
        }

        public void SetColor(string name, Color value)
        {
            _colors[name] = value;
        }

        public Color GetColor(string name)
        {
            return _colors.TryGetValue(name, out Color c) ? c : new Color(0f, 0f, 0f, 0f);
        }
    }
}
