/*
 * Fades a UIPanel by tweening its alpha, records the current direction in a static FadeType, and
 * runs a one-shot callback when the fade ends. Each new fade kills the panel's running tween and
 * replaces the stored callback for its direction.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
public class CSFadeSystemScript : MonoBehaviour {


    public enum FADE_TYPE 
    {
        FADE_NONE = 0,
        FADE_OUT,
        FADE_IN
    };

    public UIPanel m_MyPanel;

    public UISprite m_FadeObj;

    public UISprite m_ScreenSizeObj;
    public static float s_ScreenWidth;
    public static float s_ScreenHeight;

    protected static CSFadeSystemScript s_Instance;
    public static CSFadeSystemScript Instance
    {
        get
        {
            return s_Instance;
        }
    }

    protected static FADE_TYPE s_FadeType = FADE_TYPE.FADE_NONE;

    public static FADE_TYPE FadeType
    {
        get
        {
            return s_FadeType;
        }
    }

    void Awake()
    {
        s_Instance = this;

        // The panel starts fully opaque.
        m_MyPanel.alpha = 1f;
    }

    void Start()
    {
        // The sprite size is cached in statics during Start, so anything reading them earlier sees
        // zero.
        s_ScreenWidth = m_ScreenSizeObj.width;
        s_ScreenHeight = m_ScreenSizeObj.height;
    }

    public event System.Action m_FadeOutDelegate;

    public event System.Action m_FadeInDelegate;
    public void FadeIn(System.Action act, float time = 2f)
    {
		HOTween.Kill (m_MyPanel);
        m_MyPanel.alpha = 0f;
        CSCommonFunctionScript.BlendingToOne(m_MyPanel, "alpha", time, EaseType.EaseOutSine, FadeInFinish);
        s_FadeType = FADE_TYPE.FADE_IN;
        // Assignment replaces any earlier subscriber instead of adding to it.
        m_FadeInDelegate = act;
    }

    public void FadeOut(System.Action act, float time = 2f)
    {
		HOTween.Kill (m_MyPanel);
        m_MyPanel.alpha = 1f;
        CSCommonFunctionScript.BlendingToZero(m_MyPanel, "alpha", time, EaseType.EaseOutSine, FadeOutFinish);
        s_FadeType = FADE_TYPE.FADE_OUT;
        m_FadeOutDelegate = act;

        // Each fade-out also unloads unused assets and runs a full garbage collection when it
        // starts.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    protected void FadeInFinish()
    {
        if (m_FadeInDelegate != null)
        {
            // The delegate is cleared before it runs, so a callback that starts a new fade in the
            // same direction keeps its own callback.
            System.Action act = m_FadeInDelegate;
            m_FadeInDelegate = null;
            act();
        }

        s_FadeType = FADE_TYPE.FADE_NONE;
    }

    protected void FadeOutFinish()
    {
        if (m_FadeOutDelegate != null)
        {
            System.Action act = m_FadeOutDelegate;
            m_FadeOutDelegate = null;
            act();
        }

        s_FadeType = FADE_TYPE.FADE_NONE;
    }

    public void SetPanelAlpha(float Alpha)
    {
        m_MyPanel.alpha = Alpha;
    }
}
