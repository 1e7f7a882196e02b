// Stand-in for the HTSpriteSheet plug-in: the sprite-sheet effect's camera-facing settings.
using UnityEngine;

public class HTSpriteSheet : MonoBehaviour
{
    public enum CameraFacingMode
    {
        Always,
        Horizontal,
        Vertical,
        Never
    }

    public CameraFacingMode billboarding = CameraFacingMode.Always;
    public Transform m_LookAtCamera;
}
