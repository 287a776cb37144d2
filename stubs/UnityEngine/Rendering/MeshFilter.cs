// Stand-in for Unity's MeshFilter: the mesh a MeshRenderer would draw. `mesh` gives this filter's
// own copy of the shared mesh (made on first read), as Unity does.
namespace UnityEngine
{
    public sealed class MeshFilter : Component
    {
        [SerializeField] private Mesh m_Mesh;
        private bool _owned;

        public Mesh sharedMesh
        {
            get { return m_Mesh; }
            set
            {
                m_Mesh = value;
                _owned = false;
            }
        }

        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null)
                {
                    m_Mesh = new Mesh();
                    _owned = true;
                }
                else if (!_owned)
                {
                    m_Mesh = m_Mesh.CopyAsInstance();
                    _owned = true;
                }
                return m_Mesh;
            }
            set
            {
                m_Mesh = value;
                _owned = true;
            }
        }
    }
}
