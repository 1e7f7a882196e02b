/*
 * Switches among three scroll menus over a shared background: each PopUp method shows the
 * background and exactly one of the hair, cloth or accessory menus, and CloseAll hides all four.
 */
using UnityEngine;

public class PoPupMenu : MonoBehaviour
{

    public GameObject HairMenu;
    public GameObject ClothMenu;
    public GameObject AccessoryMenu;
    public GameObject ScrollMenuBG;
    
    /// <summary>
    /// All four states are set every time, so the result does not depend on which menu was open
    /// before.
    /// </summary>
    public void HairMenuPopUp()
    {
        ScrollMenuBG.SetActive(true);
        HairMenu.SetActive(true);
        ClothMenu.SetActive(false);
        AccessoryMenu.SetActive(false);
    }

    public void ClothMenuPopUp()
    {
        ScrollMenuBG.SetActive(true);
        HairMenu.SetActive(false);
        ClothMenu.SetActive(true);
        AccessoryMenu.SetActive(false);
    }

    public void AccessoryMenuPopUp()
    {
        ScrollMenuBG.SetActive(true);
        HairMenu.SetActive(false);
        ClothMenu.SetActive(false);
        AccessoryMenu.SetActive(true);
    }

    public void CloseAll()
    {
        ScrollMenuBG.SetActive(false);
        HairMenu.SetActive(false);
        ClothMenu.SetActive(false);
        AccessoryMenu.SetActive(false);
    }
}
