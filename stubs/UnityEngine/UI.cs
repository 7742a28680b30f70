// Stand-in for the Unity engine: the UI components hold their values.
namespace UnityEngine.UI
{
    public class Image : Behaviour { public Sprite sprite; }
    public class Text : Behaviour { public string text = ""; }
    public class Slider : Behaviour { public float value; }
    public class ScrollRect : Behaviour { public float verticalNormalizedPosition; }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>The scripts import this namespace; scenes load through Application.LoadLevel.</summary>
    public static class SceneManager { }
}
