/*
 * Forwards a tap to DownButtonArea using this object's name and resets its look when enabled or
 * disabled.
 */
using UnityEngine;

public class OutfitMenuBtn : MonoBehaviour {

    public void FocusButton()
    {
        // The GameObject's name is the key DownButtonArea receives, so renaming it changes which
        // button is focused.
        DownButtonArea.Instance.FocusBtn(gameObject.name);
    }
    void OnEnable()
    {
        this.GetComponent<Animator>().SetBool("BigBtn", false);
    }
    void OnDisable()
    {
        this.transform.localScale = new Vector3(1, 1, 1);
    }
}
