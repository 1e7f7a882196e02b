using UnityEngine;

/// <summary>
/// Holds no behaviour yet; only the empty Unity hooks are present.
/// </summary>
public class CSDressing : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
