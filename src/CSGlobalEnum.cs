/*
 * Module kinds, numbered from zero in declaration order.
 */
using UnityEngine;

public class CSGlobalEnum : MonoBehaviour {
	public enum MODULE_TYPE
	{
        LOGO_MODULE = 0,
		MAIN_MENU_MODULE,
        CHANGE_CLOTHES_MODULE,
        GAME_MODULE,
        GAME_WIN_MODULE,
        GAME_FAIL_MODULE
	};
}
