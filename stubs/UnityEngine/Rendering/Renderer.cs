// Stand-in for Unity's renderers: Renderer (enabled, materials), MeshRenderer,
// SkinnedMeshRenderer (the mesh it skins) and SpriteRenderer (sprite, colour). Nothing is
// drawn; `material` gives this renderer's own copy of its material, as Unity does.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private Material[] m_Materials = Array.Empty<Material>();
        // Which slots hold a copy made for this renderer (a copy is made on first `material` read).
        private bool[] _owned = Array.Empty<bool>();

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length == 0 ? null : m_Materials[0]; }
            set { SetSlot0(value); }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { SetAll(value); }
        }

        // This renderer's own copy of the first material; a renderer without one gets a default
        // material, as a renderer from a scene file would have.
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0)
                {
                    SetSlot0(new Material(Shader.Find("Standard")) { name = "Default-Material" });
                }
                return Owned(0);
            }
            set { SetSlot0(value); }
        }

        public Material[] materials
        {
            get
            {
                var result = new Material[m_Materials.Length];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = Owned(i);
                }
                return result;
            }
            set { SetAll(value); }
        }

        private Material Owned(int index)
        {
            if (_owned.Length != m_Materials.Length)
            {
                Array.Resize(ref _owned, m_Materials.Length);
            }
            Material m = m_Materials[index];
            if (!_owned[index] && m != null)
            {
                m = new Material(m) { name = m.name + " (Instance)" };
                m_Materials[index] = m;
                _owned[index] = true;
            }
            return m;
        }

        private void SetSlot0(Material value)
        {
            if (m_Materials.Length == 0)
            {
                m_Materials = new Material[1];
            }
            m_Materials[0] = value;
            if (_owned.Length != m_Materials.Length)
            {
                Array.Resize(ref _owned, m_Materials.Length);
            }
            _owned[0] = false;
        }

        private void SetAll(Material[] value)
        {
            m_Materials = value == null ? Array.Empty<Material>() : (Material[])value.Clone();
            _owned = new bool[m_Materials.Length];
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField] private Mesh m_Mesh;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set { m_Mesh = value; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        public Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }
    }
}
