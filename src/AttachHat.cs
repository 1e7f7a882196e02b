/*
 * Spawns the chosen hat prefab from the game manager's shared model list onto a bone and stores
 * the choice in PlayerPrefs under "m_hatIndex", where 99 means no hat. Start replays the saved
 * index, or stores 99 on first run, so the choice carries across restarts.
 */
using UnityEngine;
using System;

public class AttachHat : MonoBehaviour {
	private UnityEngine.Object[] Hats_Model;
	public GameObject Hat_Bone;
	string currentHat;
	GameObject Hat;

	void Start () {
		Hats_Model = CSGameManager.Instance.Hats_Model;

		if (PlayerPrefs.HasKey("m_hatIndex"))
			EquipHat(PlayerPrefs.GetInt("m_hatIndex"));
		else {
			PlayerPrefs.SetInt("m_hatIndex", 99);
			
			EquipHat(PlayerPrefs.GetInt("m_hatIndex"));
		}
	}
	
	/// <summary>
	/// Any index other than 99 destroys the current hat if there is one, parents a new one to the
	/// bone and saves the index. 99 only saves the index and leaves an existing hat in place.
	/// </summary>
	public void EquipHat(int HatIndex){
		if(Hat == null && HatIndex != 99) {
			Hat = Instantiate(Hats_Model[HatIndex], new Vector3(0,0,0), Quaternion.identity) as GameObject;	
			
			Hat.transform.parent = Hat_Bone.transform;
			Hat.transform.localPosition = Hat_Bone.transform.localPosition;
			Hat.transform.localRotation = Hat_Bone.transform.localRotation;
			Hat.gameObject.layer = LayerMask.NameToLayer("Athlete");
			
			PlayerPrefs.SetInt("m_hatIndex", HatIndex);
			PlayerPrefs.Save();
		}
		else if(Hat != null && HatIndex != 99) {
			Destroy(Hat);
			
			Hat = Instantiate(Hats_Model[HatIndex], new Vector3(0,0,0), Quaternion.identity) as GameObject;	
			
			Hat.transform.parent = Hat_Bone.transform;
			Hat.transform.localPosition = Hat_Bone.transform.localPosition;
			Hat.transform.localRotation = Hat_Bone.transform.localRotation;
			Hat.gameObject.layer = LayerMask.NameToLayer("Athlete");
			
			PlayerPrefs.SetInt("m_hatIndex", HatIndex);
			PlayerPrefs.Save();
		}
		else if (HatIndex == 99) {
			PlayerPrefs.SetInt("m_hatIndex", HatIndex);
			PlayerPrefs.Save();
		}
	}

	public void NoEquipHat(int HatIndex){
		if (Hat != null) {
			Destroy (Hat);

			PlayerPrefs.SetInt ("m_hatIndex", HatIndex);
			PlayerPrefs.Save ();
		}
	}
}
