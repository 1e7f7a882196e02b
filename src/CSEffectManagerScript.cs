/*
 * Spawns effect prefabs by index from the m_SurikenEffect and m_HTSpriteEffect lists, can parent
 * them to a target, and moves them onto the layer set for a 3D or a 2D camera. The static
 * PlayEffect and PlaySprite methods go through the stored instance and return null when there is
 * none. Cameras are found by tag in Start, so before then, or when no object carries the tag, the
 * camera is null and sprite sheets are not aimed at it.
 */
using UnityEngine;

public class CSEffectManagerScript : MonoBehaviour 
{
    /// <summary>
    /// Set by the first instance to awaken; later instances leave it unchanged while that one is
    /// alive.
    /// </summary>
    private static CSEffectManagerScript m_This;

    public enum CAMERA_TYPE
    {
        CAMERA_3D = 0,
        CAMERA_2D,
    }

    public string m_3DCameraTagName;
    public string m_2DCameraTagName;

    public GameObject[] m_SurikenEffect;
    public GameObject[] m_HTSpriteEffect;

    /// <summary>
    /// The layers given to every object in an effect for the 3D and the 2D camera types.
    /// </summary>
    public int m_2DLayer;
    public int m_3DLayer;

    protected Camera m_3DCamera;
    protected Camera m_2DCamera;

    public Camera Camera3D
    {
        get
        {
            return m_3DCamera;
        }
    }
    public Camera Camera2D
    {
        get
        {
            return m_2DCamera;
        }
    }

    void Awake()
    {
        if (m_This == null)
        {
            m_This = this;
        }
    }
    
    // Use this for initialization
	void Start () {

        GameObject g = GameObject.FindGameObjectWithTag(m_3DCameraTagName);
        if (g)
        {
            // Null if the tagged object has no Camera component.
            m_3DCamera = g.camera;
        }

        g = GameObject.FindGameObjectWithTag(m_2DCameraTagName);
        if (g)
        {
            m_2DCamera = g.camera;
        }
	}

    protected GameObject PlaySuriken(int index)
    {
        // An out-of-range index returns null instead of throwing.
        if (index < 0 || index >= m_SurikenEffect.Length)
        {
            return null;
        }

        GameObject effectobj = Instantiate(m_SurikenEffect[index], Vector3.zero, Quaternion.identity) as GameObject;

        return effectobj;
    }

    protected GameObject PlaySuriken(int index, Transform target)
    {
        if (index < 0 || index >= m_SurikenEffect.Length)
        {
            return null;
        }

        GameObject effectobj = Instantiate(m_SurikenEffect[index], Vector3.zero, Quaternion.identity) as GameObject;

        if (target)
        {
            // Parenting, then zeroing the local position and setting the local scale to one,
            // places the effect at the target's origin at the target's scale.
            effectobj.transform.parent = target;
            effectobj.transform.localPosition = Vector3.zero;
            effectobj.transform.localScale = Vector3.one;
        }

        return effectobj;
    }

    protected GameObject PlayHTSprite(int index)
    {
        if (index < 0 || index >= m_HTSpriteEffect.Length)
        {
            return null;
        }

        GameObject effectobj = Instantiate(m_HTSpriteEffect[index], Vector3.zero, Quaternion.identity) as GameObject;

        return effectobj;
    }

    protected GameObject PlayHTSprite(int index, Transform target)
    {
        if (index < 0 || index >= m_HTSpriteEffect.Length)
        {
            return null;
        }

        GameObject effectobj = Instantiate(m_HTSpriteEffect[index], Vector3.zero, Quaternion.identity) as GameObject;

        if (target)
        {
            effectobj.transform.parent = target;
            effectobj.transform.localPosition = Vector3.zero;
            effectobj.transform.localScale = Vector3.one;
        }

        return effectobj;
    }

    /// <summary>
    /// Sets the layer on the effect and all its children and returns the matching camera. The
    /// camera is null if Start did not find it.
    /// </summary>
    protected Camera SetEffectLayerAndGetCamera(GameObject effect, CAMERA_TYPE type)
    {
        if (type == CAMERA_TYPE.CAMERA_3D)
        {
            CSCommonFunctionScript.SetLayerRecursively(effect.transform, m_3DLayer);
            return Camera3D;
        }
        else if (type == CAMERA_TYPE.CAMERA_2D)
        {
            CSCommonFunctionScript.SetLayerRecursively(effect.transform, m_2DLayer);
            return Camera2D;
        }

        return null;
    }

    /// <summary>
    /// Returns the spawned effect, or null if no manager exists or the index is out of range. The
    /// camera result is not used here.
    /// </summary>
    public static GameObject PlayEffect(int index, CAMERA_TYPE type = CAMERA_TYPE.CAMERA_3D)
    {
        if (m_This)
        {
            GameObject effectobj = m_This.PlaySuriken(index);

            if (effectobj)
            {
                m_This.SetEffectLayerAndGetCamera(effectobj, type);
            }

            return effectobj;
        }

        return null;
    }

    public static GameObject PlayEffect(int index, Transform target, CAMERA_TYPE type = CAMERA_TYPE.CAMERA_3D)
    {
        if (m_This)
        {
            GameObject effectobj = m_This.PlaySuriken(index, target);

            if (effectobj)
            {
                m_This.SetEffectLayerAndGetCamera(effectobj, type);
            }

            return effectobj;
        }

        return null;
    }

    public static GameObject PlaySprite(int index, CAMERA_TYPE type = CAMERA_TYPE.CAMERA_3D)
    {
        if (m_This)
        {
            GameObject effectobj = m_This.PlayHTSprite(index);

            if (effectobj)
            {
                Camera CAM = m_This.SetEffectLayerAndGetCamera(effectobj, type);

                // A sprite sheet is aimed at the chosen camera, and for the 2D camera its
                // billboarding is switched off.
                HTSpriteSheet spriteSheet = effectobj.GetComponent<HTSpriteSheet>();
                if (spriteSheet && CAM)
                {
                    spriteSheet.m_LookAtCamera = CAM.transform;

                    if (type == CAMERA_TYPE.CAMERA_2D)
                    {
                        spriteSheet.billboarding = HTSpriteSheet.CameraFacingMode.Never;
                    }
                }
                
            }

            return effectobj;
        }

        return null;
    }

    /// <summary>
    /// Same as the other PlaySprite, except the effect is first parented to target.
    /// </summary>
    public static GameObject PlaySprite(int index, Transform target, CAMERA_TYPE type = CAMERA_TYPE.CAMERA_3D)
    {
        if (m_This)
        {
            GameObject effectobj = m_This.PlayHTSprite(index, target);

            if (effectobj)
            {
                Camera CAM = m_This.SetEffectLayerAndGetCamera(effectobj, type);

                HTSpriteSheet spriteSheet = effectobj.GetComponent<HTSpriteSheet>();
                if (spriteSheet && CAM)
                {
                    spriteSheet.m_LookAtCamera = CAM.transform;

                    if (type == CAMERA_TYPE.CAMERA_2D)
                    {
                        spriteSheet.billboarding = HTSpriteSheet.CameraFacingMode.Never;
                    }
                }
            }

            return effectobj;
        }

        return null;
    }
}
