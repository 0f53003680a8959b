// Stand-in for Unity's UI components (UnityEngine.UI): what they hold, for the player host to show.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class GridLayoutGroup : Component
    {
        /// <summary>
        /// Starts at (0, 0) here; Unity's default is (100, 100).
        /// </summary>
        public Vector2 cellSize;
    }
}
