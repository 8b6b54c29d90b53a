// Stand-in for Unity UI (UnityEngine.UI) mesh effects: VertexHelper (a graphic's vertices and triangles) and BaseMeshEffect.
using System.Collections.Generic;
namespace UnityEngine.UI
{
    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount { get { return vertices.Count; } }
        public int currentIndexCount { get { return indices.Count; } }

        public void Clear()
        {
            vertices.Clear();
            indices.Clear();
        }

        public void AddVert(UIVertex v) { vertices.Add(v); }

        public void AddTriangle(int idx0, int idx1, int idx2)
        {
            indices.Add(idx0);
            indices.Add(idx1);
            indices.Add(idx2);
        }

        /// <summary>Fills stream with three vertices per triangle.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices)
                stream.Add(vertices[i]);
        }

        /// <summary>Adds the vertices of a stream of three vertices per triangle.</summary>
        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            foreach (var v in verts)
            {
                indices.Add(vertices.Count);
                vertices.Add(v);
            }
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        protected Graphic graphic { get { return GetComponent<Graphic>(); } }
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
