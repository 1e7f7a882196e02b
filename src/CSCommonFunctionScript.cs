/*
 * Static helpers used by other scripts: recursive searches over a Transform hierarchy by name or
 * by component, recursive layer assignment, a millisecond-to-clock formatter, an angle clamp, and
 * thin wrappers around HOTween. Each tween helper builds a TweenParms with AutoKill, so the tween
 * is dropped once it finishes. It then applies the ease and, where offered, a delay, a time-scale
 * mode and a completion callback, and starts the tween with HOTween.To on the given target.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
public class CSCommonFunctionScript : MonoBehaviour 
{

    /// <summary>
    /// Depth-first, pre-order search: the node itself is tested first, then each child subtree in
    /// order. The first exact, case-sensitive name match is returned, and null input or no match
    /// gives null.
    /// </summary>
    public static Transform GetChildByEquals(Transform current, string childname)
    {
        if (current == null)
        {
            return null;
        }
        if (current.name.Equals(childname))
        {
            return current;
        }

        foreach (Transform child in current)
        {
            Transform found = GetChildByEquals(child, childname);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }

    /// <summary>
    /// Walks the tree in the same order as GetChildByEquals but accepts any name containing
    /// childname, so an empty childname matches the starting node itself.
    /// </summary>
    public static Transform GetChildByContains(Transform current, string childname)
    {
        if (current == null)
        {
            return null;
        }
        if (current.name.Contains(childname))
        {
            return current;
        }
        foreach (Transform child in current)
        {
            Transform found = GetChildByContains(child, childname);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }

    /// <summary>
    /// Walks up through the parents, starting with current itself, and returns the nearest node
    /// whose name contains parentname, or null once it passes the root.
    /// </summary>
    public static Transform GetParentByContains(Transform current, string parentname)
    {
        if (current == null)
        {
            return null;
        }
        if (current.name.Contains(parentname))
        {
            return current;
        }
        return GetParentByContains(current.parent, parentname);
    }

    /// <summary>
    /// Exact-name form of GetParentByContains; the starting node counts as a candidate.
    /// </summary>
    public static Transform GetParentByEquals(Transform current, string parentname)
    {
        if (current == null)
        {
            return null;
        }

        if (current.name.Equals(parentname))
        {
            return current;
        }

        return GetParentByEquals(current.parent, parentname);
    }

    public static void SetLayerRecursively(Transform current, int layer)
    {
        if (current == null)
            return;

        current.gameObject.layer = layer;

        foreach (Transform child in current)
        {
            SetLayerRecursively(child, layer);
        }
    }

	/// <summary>
	/// Treats time as milliseconds. For 125430, seconds become 125, minutes 2, hundredths (125430 -
	/// 125000) / 10 = 43, and seconds then wrap to 5, giving "02:05:43". Minutes never wrap, so 100
	/// minutes print as "100".
	/// </summary>
	public static string TimeFtoS(float time)
	{
		string mintime, sectime, cstime;
		int fMin, fSecond, fCS;
		
		fSecond = ((int)time/1000);
		
		fMin = fSecond/60;
		
		// Hundredths are taken from the leftover milliseconds before seconds are reduced modulo
		// 60.
		fCS = (int)(time - fSecond * 1000.0f) / 10;

		fSecond = fSecond % 60;

		mintime = fMin.ToString();
		sectime = fSecond.ToString();
		cstime  = fCS.ToString();

		if (fMin < 10) mintime = "0" + mintime;

		if (fSecond < 10) sectime = "0" + sectime;

		if (fCS < 10) cstime = "0" + cstime;

		
		string text = 	mintime + ":" + sectime + ":" + cstime;

		return text;
	} 

    /// <summary>
    /// The current localScale becomes the tween's end value before the object is resized to target
    /// * scale, so the animation returns it to the scale it had on entry. For example, scale 0.5 on
    /// (1,1,1) starts at (0.5,0.5,0.5) and grows back to (1,1,1).
    /// </summary>
    public static void ScaleUpToNormal(Transform obj, float blendingtime, float scale, EaseType type, TweenDelegate.TweenCallback tc = null)
    {
        Vector3 target = obj.localScale;

        TweenParms scaletoorg = new TweenParms();
        scaletoorg.AutoKill(true);
        scaletoorg.Prop("localScale", target);
        scaletoorg.Ease(type);
        if (tc != null)
            scaletoorg.OnComplete(tc);
        HOTween.To(obj, blendingtime, scaletoorg);
        obj.localScale = target * scale;
    }

    /// <summary>
    /// Same pattern with a factor of zero: the object collapses to Vector3.zero at once and, after
    /// any delay, grows back to its entry scale.
    /// </summary>
    public static void ZeroToNormal(Transform obj, float blendingtime, EaseType type, TweenDelegate.TweenCallback tc = null, float delay = 0f)
    {
        Vector3 target = obj.localScale;

        TweenParms scaletoorg = new TweenParms();
        scaletoorg.AutoKill(true);
        scaletoorg.Prop("localScale", target);
        scaletoorg.Ease(type);
        scaletoorg.Delay(delay);
        if (tc != null)
            scaletoorg.OnComplete(tc);

        HOTween.To(obj, blendingtime, scaletoorg);
        obj.localScale = Vector3.zero;
    }

    /// <summary>
    /// Returns the first component of the given type found on trans or, searched depth-first, on
    /// its descendants. It returns null when there is none or when trans is null.
    /// </summary>
    public static Component GetComponentDownward(Transform trans, System.Type type)
    {
        Component found = null;

        if (trans == null)
        {
            return found;
        }

        found = trans.GetComponent(type);
        if (found != null)
        {
            return found;
        }

        foreach (Transform child in trans)
        {
            found = GetComponentDownward(child, type);
            if (found != null)
            {
                return found;
            }
        }

        return null;
    }

    /// <summary>
    /// Tweens the member named varname on obj to 1. HOTween looks the name up at run time, so it
    /// must name a float member of obj exactly.
    /// </summary>
    public static void BlendingToOne(Object obj, string varname, float blendingtime, EaseType type, TweenDelegate.TweenCallback tc = null, float delay = 0f)
    {
        TweenParms parms = new TweenParms();
        parms.AutoKill(true);
        parms.Prop(varname, 1f);
        parms.Ease(type);
        parms.Delay(delay);
        if(tc != null)
            parms.OnComplete(tc);

        HOTween.To(obj, blendingtime, parms);
    }

    /// <summary>
    /// Counterpart of BlendingToOne that tweens the named member to 0.
    /// </summary>
    public static void BlendingToZero(Object obj, string varname, float blendingtime, EaseType type, TweenDelegate.TweenCallback tc = null, float delay = 0f)
    {
        TweenParms parms = new TweenParms();
        parms.AutoKill(true);
        parms.Prop(varname, 0f);
        parms.Ease(type);
        parms.Delay(delay);
        if (tc != null)
            parms.OnComplete(tc);

        HOTween.To(obj, blendingtime, parms);
    }

    public static void LocalMoveTo(Transform obj, Vector3 position, float blendingtime, EaseType type, TweenDelegate.TweenCallback tc = null, float delay = 0f)
    {
        TweenParms parms = new TweenParms();
        parms.AutoKill(true);
        parms.Prop("localPosition", position);
        parms.Ease(type);
        parms.Delay(delay);
        if (tc != null)
            parms.OnComplete(tc);

        HOTween.To(obj, blendingtime, parms);
    }

    /// <summary>
    /// position is used as the target localScale. With noscale, the tween uses the
    /// time-scale-independent update, so it keeps running while Time.timeScale is 0.
    /// </summary>
    public static void LocalScaleTo(Transform obj, Vector3 position, float blendingtime, EaseType type, TweenDelegate.TweenCallback tc = null, float delay = 0f, bool noscale = false)
    {
        TweenParms parms = new TweenParms();
        parms.AutoKill(true);
        parms.Prop("localScale", position);
        parms.Ease(type);
        parms.Delay(delay);
        if (noscale)
            parms.UpdateType(UpdateType.TimeScaleIndependentUpdate);
        if (tc != null)
            parms.OnComplete(tc);

        HOTween.To(obj, blendingtime, parms);
    }

    /// <summary>
    /// Tweens the member named "color", so obj must expose one; noscale works as in LocalScaleTo.
    /// </summary>
    public static void ColorTo(Object obj, Color color, float blendingtime, EaseType type, TweenDelegate.TweenCallback tc = null, float delay = 0f, bool noscale = false)
    {
        TweenParms parms = new TweenParms();
        parms.AutoKill(true);
        parms.Prop("color", color);
        parms.Ease(type);
        parms.Delay(delay);
        if (noscale)
            parms.UpdateType(UpdateType.TimeScaleIndependentUpdate);
        if (tc != null)
            parms.OnComplete(tc);

        HOTween.To(obj, blendingtime, parms);
    }


    /// <summary>
    /// Both colours move in a single tween that shares duration, ease, delay and callback, so the
    /// callback fires once.
    /// </summary>
    public static void FontColorTo(Object obj, Color color, Color effcolor, float blendingtime, EaseType type, TweenDelegate.TweenCallback tc = null, float delay = 0f)
    {
        TweenParms parms = new TweenParms();
        parms.AutoKill(true);
        parms.Prop("color", color);
        parms.Prop("effectColor", effcolor);
        parms.Ease(type);
        parms.Delay(delay);
        if (tc != null)
            parms.OnComplete(tc);

        HOTween.To(obj, blendingtime, parms);
    }

	/// <summary>
	/// Moves the angle back toward range by at most one ANGEL_360 step, then clamps it to [min,
	/// max]. Values more than one step out are left to the clamp.
	/// </summary>
	public static float ClampAngle ( float angle  , float min = -360f , float max = 360f  )
	{
        if (angle < -CSCommonDefineScript.ANGEL_360)
            angle += CSCommonDefineScript.ANGEL_360;

        if (angle > CSCommonDefineScript.ANGEL_360)
            angle -= CSCommonDefineScript.ANGEL_360;

        angle = Mathf.Clamp(angle, min, max);

        return angle;
	}


}
