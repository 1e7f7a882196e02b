/*
 * Gives the object a random orientation once at start, with each Euler angle drawn between min and
 * max.
 */
using UnityEngine;

public class CFX_Demo_RandomDir : MonoBehaviour
{
	public Vector3 min = new Vector3(0.0f, 0.0f, 0.0f), max = new Vector3(0.0f, 360.0f, 0.0f);
    
	void Start()
	{
		transform.eulerAngles = new Vector3(
			Random.Range(min.x, max.x),
			Random.Range(min.y, max.y),
			Random.Range(min.z, max.z));
	}
}
