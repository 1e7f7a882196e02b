/*
 * An empty component with no members or behavior of its own.
 */
using UnityEngine;

public class uGUILocalException : MonoBehaviour {
	//此Script給予UI不須修改Text
}
