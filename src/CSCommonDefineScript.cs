/*
 * Holds shared numeric constants and screen-derived sizes as public statics any script can read.
 * The constants are fixed at load, while the screen values are computed once in this component's
 * Awake from the resolution at that moment and stay zero until it runs.
 */
using UnityEngine;

public class CSCommonDefineScript : MonoBehaviour
{
	// make this variable globle
	public static Vector2 m_FullHD = new Vector2(1920 , 1080);
	public static Vector2 m_720P = new Vector2(1280 , 720);
	public static Vector2 m_480P = new Vector2(640 , 480);

    /// <summary>
    /// Each value is eight times the number in its name; for example m_32Byte holds 256.
    /// </summary>
    public static int m_256Byte = 2048;
	public static int m_128Byte = 1024;
	public static int m_64Byte = 512;
	public static int m_32Byte = 256;
	public static int m_16Byte = 128;
	public static int m_8Byte = 64;
	public static int m_4Byte = 32;
	public static int m_2Byte = 16;
	public static int m_Byte = 8;

	// Rotation usage
	public static float ANGLE_000 = 0.0f;
	public static float ANGEL_030 = 30.0f;
	public static float ANGEL_045 = 45.0f;
	public static float ANGEL_060 = 60.0f;
	public static float ANGEL_075 = 75.0f;
	public static float ANGEL_090 = 90.0f;
	public static float ANGEL_120 = 120.0f;
	public static float ANGEL_135 = 135.0f;
	public static float ANGEL_150 = 150.0f;
	public static float ANGEL_180 = 180.0f;
	public static float ANGEL_225 = 225.0f;
	public static float ANGEL_270 = 270.0f;
	public static float ANGEL_315 = 315.0f;
	public static float ANGEL_360 = 360.0f;

	/// <summary>
	/// Each is the named fraction of Screen.width and Screen.height; at 1920×1080 m_Screen5Percent
	/// is (96, 54).
	/// </summary>
	public static Vector2 m_Screen5Percent;
	public static Vector2 m_Screen10Percent;
	public static Vector2 m_Screen25Percent;
	public static Vector2 m_Screen50Percent;
	public static Vector2 m_Screen75Percent;
	
	public static Rect m_ScreenRect5Percent;
	public static Rect m_ScreenRect10Percent;
	public static Rect m_ScreenRect50Percent;

    public static Vector4 m_ScreenScale;
    public static Vector4 m_ScreenDownSize;

    void Awake()
	{
		m_Screen5Percent = new Vector2(Screen.width * .05f, Screen.height * .05f);
		m_Screen10Percent = new Vector2(Screen.width * .1f, Screen.height * .1f);
		m_Screen25Percent = new Vector2(Screen.width * .25f, Screen.height * .25f);
		m_Screen50Percent = new Vector2(Screen.width * .5f, Screen.height * .5f);
		m_Screen75Percent = new Vector2(Screen.width * .75f, Screen.height * .75f);
		
		// These rects start at the percentage offset and reach the far screen edges rather than
		// being centred: at 1920×1080 the 10 percent rect is (192, 108, 1728, 972), ending at
		// 1920, 1080.
		m_ScreenRect5Percent = new Rect(m_Screen5Percent.x, m_Screen5Percent.y, Screen.width - m_Screen5Percent.x, Screen.height - m_Screen5Percent.y);
		m_ScreenRect10Percent = new Rect(m_Screen10Percent.x, m_Screen10Percent.y, Screen.width - m_Screen10Percent.x, Screen.height - m_Screen10Percent.y);
		m_ScreenRect50Percent = new Rect(m_Screen50Percent.x, m_Screen50Percent.y, Screen.width - m_Screen50Percent.x, Screen.height - m_Screen50Percent.y);

        // x and y scale from a 1024×768 reference up to the screen and z and w scale back; at
        // 1280×720 they are 1.25, 0.9375, 0.8 and about 1.067.
        m_ScreenScale.x = Screen.width / 1024.0f;
        m_ScreenScale.y = Screen.height / 768.0f;
        m_ScreenScale.z = 1024.0f / Screen.width;
        m_ScreenScale.w = 768.0f / Screen.height;

        // Integer division happens before the float store, so odd sizes round down: a 1366-wide
        // screen gives z = 341, not 341.5.
        m_ScreenDownSize.x = Screen.width/2;
        m_ScreenDownSize.y = Screen.height/2;
        m_ScreenDownSize.z = Screen.width/4;
        m_ScreenDownSize.w = Screen.height/4;
    
    }
}
