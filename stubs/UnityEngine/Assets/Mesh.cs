// Stand-in for Unity's Mesh: vertex, triangle and uv arrays, checked as Unity
// checks them (an array that does not fit is logged as an error and ignored); nothing is drawn.
using System;

namespace UnityEngine
{
    public sealed class Mesh : Object
    {
        /// <summary>
        /// Unity's Mesh also keeps normals, tangents, colours, further uv channels, submeshes and
        /// bounds; this stub keeps only vertices, triangles and one uv channel.
        /// </summary>
        private Vector3[] _vertices = Array.Empty<Vector3>();
        private int[] _triangles = Array.Empty<int>();
        private Vector2[] _uv = Array.Empty<Vector2>();

        public Mesh()
        {
        }

        internal Mesh CopyAsInstance()
        {
            var copy = new Mesh();
            copy.name = name + " Instance";
            copy._vertices = (Vector3[])_vertices.Clone();
            copy._triangles = (int[])_triangles.Clone();
            copy._uv = (Vector2[])_uv.Clone();
            return copy;
        }

        public Vector3[] vertices
        {
            get { return (Vector3[])_vertices.Clone(); }
            set
            {
                Vector3[] v = value ?? Array.Empty<Vector3>();
                foreach (int index in _triangles)
                {
                    if (index >= v.Length)
                    {
                        Debug.LogError("Mesh.vertices is too small. The supplied vertex array has less vertices than are referenced by the triangles array.");
                        return;
                    }
                }
                if (v.Length != _vertices.Length)
                {
                    // The uv channel follows the new vertex count.
                    _uv = Resized(_uv, v.Length);
                }
                _vertices = (Vector3[])v.Clone();
            }
        }

        public int[] triangles
        {
            get { return (int[])_triangles.Clone(); }
            set
            {
                int[] t = value ?? Array.Empty<int>();
                if (t.Length % 3 != 0)
                {
                    Debug.LogError("Failed setting triangles. The number of supplied triangle indices must be a multiple of 3.");
                    return;
                }
                foreach (int index in t)
                {
                    if (index < 0 || index >= _vertices.Length)
                    {
                        Debug.LogError("Failed setting triangles. Some indices are referencing out of bounds vertices. IndexCount: " + t.Length + ", VertexCount: " + _vertices.Length);
                        return;
                    }
                }
                _triangles = (int[])t.Clone();
            }
        }

        public Vector2[] uv
        {
            get { return (Vector2[])_uv.Clone(); }
            set
            {
                if (Fits(value, "uv"))
                {
                    _uv = value == null ? Array.Empty<Vector2>() : (Vector2[])value.Clone();
                }
            }
        }

        private bool Fits(Array value, string channel)
        {
            if (value != null && value.Length != 0 && value.Length != _vertices.Length)
            {
                Debug.LogError("Mesh." + channel + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
                return false;
            }
            return true;
        }

        private static T[] Resized<T>(T[] array, int length)
        {
            if (array.Length == 0)
            {
                return array;
            }
            var result = new T[length];
            Array.Copy(array, result, Math.Min(length, array.Length));
            return result;
        }
    }
}
