/*
 * Drives the "ScrollMenu" bool on this object's Animator: ScrollMenuIn sets it false, waits 0.1 s
 * and sets it true, ScrollMenuOut clears it, and disabling resets the anchored position to (400,
 * 0).
 */
using UnityEngine;
using System.Collections;

public class ScrollMenu : MonoBehaviour
{

    public void ScrollMenuIn()
    {
        StartCoroutine("wait");        
    }

    public void ScrollMenuOut()
    {
        gameObject.GetComponent<Animator>().SetBool("ScrollMenu", false);
    }

    IEnumerator wait()
    {
        gameObject.GetComponent<Animator>().SetBool("ScrollMenu", false);
        yield return new WaitForSeconds(0.1f);
        gameObject.GetComponent<Animator>().SetBool("ScrollMenu", true);
          
    }

    void OnDisable()
    {
        GetComponent<RectTransform>().anchoredPosition = new Vector2(400, 0);
    }
}
