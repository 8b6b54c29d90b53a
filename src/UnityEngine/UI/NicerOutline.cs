/*
 * Outlines a UI graphic by drawing its mesh eight more times, offset by effectDistance and tinted
 * with effectColor, beneath the unchanged original. ModifyMesh reads the triangle stream and
 * ModifyVertices grows it ninefold through eight ApplyShadow passes. The result then replaces the
 * mesh. Each property setter marks the graphic's vertices dirty so that the mesh is rebuilt.
 */
using UnityEngine.UI;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    [UnityEngine.AddComponentMenu("UI/Effects/Nicer Outline")]
    public class NicerOutline : BaseMeshEffect
    {
        [SerializeField]
        private Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);

        [SerializeField]
        private Vector2 m_EffectDistance = new Vector2(1f, -1f);

        [SerializeField]
        private bool m_UseGraphicAlpha = true;

        public Color effectColor
        {
            get { return m_EffectColor; }
            set
            {
                m_EffectColor = value;
                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        public Vector2 effectDistance
        {
            get { return m_EffectDistance; }
            set
            {
                // Each component is clamped to -600..600, and an unchanged value skips the
                // rebuild.
                if (value.x > 600)
                    value.x = 600;
                if (value.x < -600)
                    value.x = -600;

                if (value.y > 600)
                    value.y = 600;
                if (value.y < -600)
                    value.y = -600;

                if (m_EffectDistance == value)
                    return;

                m_EffectDistance = value;

                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        public bool useGraphicAlpha
        {
            get { return m_UseGraphicAlpha; }
            set
            {
                m_UseGraphicAlpha = value;
                if (graphic != null)
                    graphic.SetVerticesDirty();
            }
        }

        protected void ApplyShadow(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
        {
            // Reserves room to double the list, since each pass appends one copy for each vertex
            // it processes.
            var count = verts.Count * 2;
            if (verts.Capacity < count)
                verts.Capacity = count;

            // Each vertex in [start, end) is first appended unchanged, then overwritten in place
            // with its offset and recoloured version, so the originals move to the end while the
            // shadows stay in front.
            for (int i = start; i < end; ++i)
            {
                var vt = verts[i];
                verts.Add(vt);

                Vector3 v = vt.position;
                v.x += x;
                v.y += y;
                vt.position = v;
                var newColor = color;
                if (m_UseGraphicAlpha)
                    newColor.a = (byte)((newColor.a * verts[i].color.a) / 255);
                vt.color = newColor;
                verts[i] = vt;
            }
        }

        public override void ModifyMesh(VertexHelper vertexHelper)
        {
            if (!IsActive())
                return;

            var verts = new List<UIVertex>();
            vertexHelper.GetUIVertexStream(verts);

            ModifyVertices(verts);

            vertexHelper.Clear();
            vertexHelper.AddUIVertexTriangleStream(verts);
        }

        public void ModifyVertices(List<UIVertex> verts)
        {

            if (!IsActive())
                return;

            var text = GetComponent<Text>();
            float scaleFactor = 1;
            // With best fit, the offset scales with the chosen font size: size 20 with a maximum
            // of 41 gives 0.5, turning distance (1, -1) into (0.5, -0.5).
            if (text && text.resizeTextForBestFit)
            {
                scaleFactor = (float)text.cachedTextGenerator.fontSizeUsedForBestFit / (text.resizeTextMaxSize - 1);
            }

            float x = effectDistance.x * scaleFactor;
            float y = effectDistance.y * scaleFactor;


            // With N input vertices, pass k rewrites [kN, (k+1)N) and appends N originals. After
            // eight passes the list holds eight shadow copies followed by the originals at [8N,
            // 9N), which are drawn last and on top.
            var start = 0;
            var end = verts.Count;
            

            ApplyShadow(verts, effectColor, start, verts.Count, x, y);

            start = end;
            end = verts.Count;
            
            ApplyShadow(verts, effectColor, start, verts.Count, x, -y);

            start = end;
            end = verts.Count;
           
            ApplyShadow(verts, effectColor, start, verts.Count, -x, y);

            start = end;
            end = verts.Count;
           
            ApplyShadow(verts, effectColor, start, verts.Count, -x, -y);

            start = end;
            end = verts.Count;
            
            // The last four passes add the offsets straight right, left, up and down.
            ApplyShadow(verts, effectColor, start, verts.Count, x, 0);

            start = end;
            end = verts.Count;
            
            ApplyShadow(verts, effectColor, start, verts.Count, -x, 0);

            start = end;
            end = verts.Count;
            
            ApplyShadow(verts, effectColor, start, verts.Count, 0, y);

            start = end;
            end = verts.Count;
            
            ApplyShadow(verts, effectColor, start, verts.Count, 0, -y);
        }
    }
}
