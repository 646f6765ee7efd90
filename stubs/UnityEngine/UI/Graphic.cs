// Stand-in for the Unity engine (uGUI): Graphic and the drawn UI elements Image and Text, plus the
// Outline effect. Nothing is drawn; each keeps the state the scripts and tweens read back.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] Color tint = Color.white;

        public virtual Color color { get { return tint; } set { tint = value; } }

        /// <summary>A UI element always has a RectTransform; a plain one is upgraded on first use.</summary>
        public RectTransform rectTransform
        {
            get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); }
        }

        public CanvasRenderer canvasRenderer
        {
            get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); }
        }

        /// <summary>Fades the renderer alpha (not color.a) to alpha over duration seconds of game time.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            if (duration <= 0f || !gameObject.activeInHierarchy) canvasRenderer.SetAlpha(alpha);
            else canvasRenderer.Fade(alpha, duration, ignoreTimeScale);
        }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum OriginHorizontal { Left = 0, Right = 1 }

        [SerializeField] Sprite image;
        [SerializeField] float fill = 1f;
        [SerializeField] int fillFrom;

        public Sprite sprite { get { return image; } set { image = value; } }

        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }

        public int fillOrigin { get { return fillFrom; } set { fillFrom = value; } }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string shown = "";

        public virtual string text { get { return shown; } set { shown = value ?? ""; } }
    }

    public class Outline : UIBehaviour
    {
        [SerializeField] Color outlineColor = new Color(0f, 0f, 0f, 0.5f);

        public Color effectColor { get { return outlineColor; } set { outlineColor = value; } }
    }
}
