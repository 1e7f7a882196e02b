/*
 * Saves under "CharactorButtonIndex" the index of whichever of the first seven Charactors matches
 * the current character. If none matches, nothing is written.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharButton : MonoBehaviour {
	//将人物播包赋值给这个组件
	public GameObject[] Charactors;

	public void ChangeToCurrentChar()
	{
		int i;
		for (i = 0; i < 7; i++){
			if(Charactors[i].name == CSGameManager.Instance.Current_Charactor){
				PlayerPrefs.SetInt("CharactorButtonIndex", Charactors[i].GetComponent<ChangeCharactorButton>().Charactor_Index);
				break;
			}
		}
	}
}
