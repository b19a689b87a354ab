// Stand-in for Unity's UnityEngine.ColorUtility (hex strings of colors).
namespace UnityEngine
{
    public class ColorUtility
    {
        public static string ToHtmlStringRGB(Color color)
        {
            Color32 c = color;
            return c.r.ToString("X2") + c.g.ToString("X2") + c.b.ToString("X2");
        }
    }
}
