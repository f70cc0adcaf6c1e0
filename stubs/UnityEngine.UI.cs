// Stand-in for Unity's UnityEngine.UI: an Image and a Text that hold what they show. Not Unity's code.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color;
    }

    public class Text : Component
    {
        public string text = "";
    }
}
