using UnityEngine;
using P31;
using P31.JSON;

public class CSPelrariaButtonScript : MonoBehaviour {
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// OnClick is the message NGUI sends on a button press. It opens the page in the system
	/// browser.
	/// </summary>
	void OnClick(){
        string l_strUrl = "http://promo.example/app";
        Application.OpenURL( l_strUrl );
	}

}
