// Stand-in for Unity UI (UnityEngine.UI).
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine.UI
{
    public abstract class UIBehaviour : MonoBehaviour { public virtual bool IsActive() { return false; } }
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; }
        public virtual void SetVerticesDirty() { }
    }
    public abstract class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic
    {
        public string text { get; set; }
        public Font font { get; set; }
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMaxSize { get; set; }
        public TextGenerator cachedTextGenerator { get { return null; } }
    }
    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; }
    }
    public class Selectable : UIBehaviour { }
    public class Toggle : Selectable { public bool isOn { get; set; } }
    public class Slider : Selectable { public float value { get; set; } }
    public class Dropdown : Selectable
    {
        public class OptionData { public string text { get; set; } }
        public List<OptionData> options { get; set; }
        public int value { get; set; }
    }
    public class VertexHelper
    {
        public void GetUIVertexStream(List<UIVertex> stream) { }
        public void Clear() { }
        public void AddUIVertexTriangleStream(List<UIVertex> verts) { }
    }
    public abstract class BaseMeshEffect : UIBehaviour
    {
        protected Graphic graphic { get { return null; } }
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
