using UnityEngine;
using UnityEngine.UI;

public class CSCheckIAPSupported : MonoBehaviour
{
    public IAPWarningPanel m_IAPWarningPanel;

    void Start()
    {
        if (!GoogleIABDelegate.isBillSupported)
        {
            DisableIAP();
        }
    }

    //Disable IAP buttons. This method does not change the script's internal value. It just convert a regular
    //button to a button with a Warning Panel explaining the IAP is not available on the device or OS.
    public void DisableIAP()
    {
        // The old button is destroyed at once so the new one replaces it on the same object.
        UnityEngine.UI.Button cButtonComponent = this.gameObject.GetComponent<UnityEngine.UI.Button>();
        DestroyImmediate(cButtonComponent);
        cButtonComponent = this.gameObject.AddComponent<UnityEngine.UI.Button>();
        // Click now only shows the warning panel; earlier listeners go with the old button.
        cButtonComponent.transition = UnityEngine.UI.Selectable.Transition.Animation;
        cButtonComponent.onClick.AddListener(
            () =>
            {
                m_IAPWarningPanel.Show();
            }
            );
    }

}
