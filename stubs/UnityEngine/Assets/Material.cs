// Stand-in for Unity's Material: a shader and its property values (textures, colours, floats),
// kept by property name; nothing is drawn. `color` and `mainTexture` are _Color and _MainTex.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Shader _shader;
        private Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
        private Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        private Dictionary<string, float> _floats = new Dictionary<string, float>();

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

        public Shader shader
        {
            get { return _shader; }
            set { _shader = value; }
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
            _floats = new Dictionary<string, float>(mat._floats);
        }

        public void SetTexture(string name, Texture value)
        {
            _textures[name] = value;
        }

        public void SetTexture(int nameID, Texture value)
        {
            SetTexture(Shader.PropertyName(nameID), value);
        }

        public Texture GetTexture(string name)
        {
            return _textures.TryGetValue(name, out Texture t) ? t : null;
        }

        public Texture GetTexture(int nameID)
        {
            return GetTexture(Shader.PropertyName(nameID));
        }

        public void SetColor(string name, Color value)
        {
            _colors[name] = value;
        }

        public void SetColor(int nameID, Color value)
        {
            SetColor(Shader.PropertyName(nameID), value);
        }

        public Color GetColor(string name)
        {
            return _colors.TryGetValue(name, out Color c) ? c : new Color(0f, 0f, 0f, 0f);
        }

        public Color GetColor(int nameID)
        {
            return GetColor(Shader.PropertyName(nameID));
        }

        public void SetFloat(string name, float value)
        {
            _floats[name] = value;
        }

        public void SetFloat(int nameID, float value)
        {
            SetFloat(Shader.PropertyName(nameID), value);
        }

        public float GetFloat(string name)
        {
            return _floats.TryGetValue(name, out float f) ? f : 0f;
        }

        public float GetFloat(int nameID)
        {
            return GetFloat(Shader.PropertyName(nameID));
        }
    }
}
