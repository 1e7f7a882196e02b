/*
 * Sets the "BackButtonIn" bool on this object's Animator: BackButtonIn sets it true and
 * BackButtonOut sets it false.
 */
using UnityEngine;


public class BackButton : MonoBehaviour
{
    public void BackButtonIn()
    {
        gameObject.GetComponent<Animator>().SetBool("BackButtonIn", true);
    }

    public void BackButtonOut()
    {
        gameObject.GetComponent<Animator>().SetBool("BackButtonIn", false);
    }
}
