// A stand-in for Unity's UI package, not Unity itself: only the members that the game's scripts and
// the example use.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
        public bool raycastTarget = true;
        float fill = 1;

        /// <summary>Clamped to 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Button : Behaviour
    {
    }
}
