// Part of the stand-in for the Unity engine: the UI texts and images, and the scene management namespace.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public Font font;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
