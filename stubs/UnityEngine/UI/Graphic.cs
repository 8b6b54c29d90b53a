// Stand-in for Unity UI (UnityEngine.UI) graphics: UIBehaviour, Graphic, MaskableGraphic, Text, Image. Nothing is drawn.
namespace UnityEngine.UI
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive() { return enabled && gameObject.activeInHierarchy; }
    }

    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        // Unity rebuilds the mesh on the next canvas update; no mesh is drawn here, so there is nothing to rebuild.
        public virtual void SetVerticesDirty() { }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        TextGenerator generator;
        public string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMaxSize { get; set; } = 40;
        public TextGenerator cachedTextGenerator
        {
            get
            {
                generator = generator ?? new TextGenerator();
                generator.fontSizeUsedForBestFit = resizeTextForBestFit ? resizeTextMaxSize : fontSize;
                return generator;
            }
        }
    }

    public class Image : MaskableGraphic
    {
        float fill = 1;
        public Sprite sprite { get; set; }
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0f, 1f); } }
    }
}
