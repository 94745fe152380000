using UnityEngine;

namespace Assets.Scripts.Utilites.MeshGenerator
{
    /// <summary>
    /// A mesh made in code (in the object's MeshFilter) and drawn with vertex colours: effects
    /// tint and fade it through ColorVerts and size it through Scale, both written into the
    /// mesh's vertices rather than the transform.
    /// </summary>
    public class GeneratedMesh : MonoBehaviour
    {
        [SerializeField] private Color _colorVerts = Color.white;
        [SerializeField] private Vector3 _scale = Vector3.one;

        /// <summary>The vertices at scale one, taken from the mesh on the first change of scale.</summary>
        private Vector3[] _unscaledVertices;

        /// <summary>The colour of every vertex.</summary>
        public Color ColorVerts
        {
            get { return _colorVerts; }
            set
            {
                _colorVerts = value;
                SetMeshVertColor(value);
            }
        }

        public Vector3 Scale
        {
            get { return _scale; }
            set
            {
                Mesh mesh = GetMesh();
                if (mesh != null)
                {
                    if (_unscaledVertices == null || _unscaledVertices.Length != mesh.vertices.Length)
                    {
                        _unscaledVertices = Unscale(mesh.vertices, _scale);
                    }

                    var vertices = new Vector3[_unscaledVertices.Length];
                    for (int i = 0; i < vertices.Length; i++)
                    {
                        Vector3 v = _unscaledVertices[i];
                        vertices[i] = new Vector3(v.x * value.x, v.y * value.y, v.z * value.z);
                    }
                    mesh.vertices = vertices;
                    mesh.RecalculateBounds();
                }
                _scale = value;
            }
        }

        /// <summary>
        /// Writes the colour into every vertex of the mesh.
        /// </summary>
        public void SetMeshVertColor(Color color)
        {
            Mesh mesh = GetMesh();
            if (mesh == null)
                return;

            var colors = new Color[mesh.vertices.Length];
            for (int i = 0; i < colors.Length; i++)
            {
                colors[i] = color;
            }
            mesh.colors = colors;
        }

        private Mesh GetMesh()
        {
            MeshFilter filter = GetComponent<MeshFilter>();
            return filter != null ? filter.mesh : null;
        }

        private static Vector3[] Unscale(Vector3[] vertices, Vector3 scale)
        {
            var result = new Vector3[vertices.Length];
            for (int i = 0; i < vertices.Length; i++)
            {
                Vector3 v = vertices[i];
                result[i] = new Vector3(
                    scale.x != 0f ? v.x / scale.x : v.x,
                    scale.y != 0f ? v.y / scale.y : v.y,
                    scale.z != 0f ? v.z / scale.z : v.z);
            }
            return result;
        }
    }
}
