// Stand-in for NGUI's widgets: they hold the values the game sets and reads.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public int width { get; set; } = 100;
    public int height { get; set; } = 100;
    public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
}

public class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled
    }

    public virtual Type type { get; set; }
}

public class UISprite : UIBasicSprite
{
}

public class UILabel : UIWidget
{
    public string text { get; set; } = "";
    public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 1f);
}

public class UITexture : UIWidget
{
    public virtual Texture mainTexture { get; set; }
}

public class UIPanel : MonoBehaviour
{
    /// <summary>
    /// The value is only stored in this stub; NGUI's panel alpha also fades every widget the panel
    /// draws.
    /// </summary>
    public float alpha { get; set; } = 1f;
}

public class UIProgressBar : MonoBehaviour
{
    private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = value < 0f ? 0f : value > 1f ? 1f : value; }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIAnchor : MonoBehaviour
{
    public Vector2 pixelOffset;
}

public class UIAtlas : MonoBehaviour
{
}

public class UIInput : MonoBehaviour
{
}

public static class NGUITools
{
    public static int RandomRange(int min, int max)
    {
        if (min >= max)
        {
            return min;
        }
        return Random.Range(min, max + 1);
    }
}
