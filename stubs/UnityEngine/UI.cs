// Stand-in for Unity's UI components (UnityEngine.UI): Image, Text, Button, Mask.
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);

        public void SetNativeSize()
        {
            if (sprite != null) go.tr.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : Behaviour
    {
        public string text;
        public int fontSize = 14;
    }

    public class Button : Behaviour { }

    public class Mask : Behaviour
    {
        public bool showMaskGraphic = true;
    }
}
