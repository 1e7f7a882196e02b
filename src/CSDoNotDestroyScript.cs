using UnityEngine;

/// <summary>
/// Keeps this GameObject alive across scene loads.
/// </summary>
public class CSDoNotDestroyScript : MonoBehaviour 
{
    //prevent game object destroy
	// Use this for initialization
	void Start () 
    {
        DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
}
