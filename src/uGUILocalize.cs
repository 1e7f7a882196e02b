/*
 * Loads a tab-separated table into three dictionaries keyed by object name, then applies the saved
 * or default language in Awake. Each To method saves the choice to PlayerPrefs, highlights its
 * selector button and pushes strings to every cached object tagged Text through uGUILocalization.
 * It then refreshes each Charactor-tagged object and, when a StartMenu clone exists, tells
 * CSStartMenu the new language. Awake reads the table before any To call.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class uGUILocalize : MonoBehaviour
{
	
	public TextAsset LanguageTextFile;
    
	[HideInInspector]public string CurrentLanguage;
	GameObject[] Texts;
	string[] textLineSplit;
	string[] textCharSplit;
	
	/// <summary>
	/// All three dictionaries share the first-column key, so a row fills all of them or none.
	/// </summary>
	Dictionary<string,string> Chinese = new Dictionary<string,string>();
	Dictionary<string,string> English = new Dictionary<string,string>();
	Dictionary<string,string> simplifiedChinese = new Dictionary<string,string>();
	
	/// <summary>
	/// Selector buttons are indexed 0 for Chinese, 1 for English and 2 for simplified Chinese, so
	/// at least three are needed.
	/// </summary>
	public GameObject[] BtnObject;
	public Sprite UnChoosedSprite,ChoosedSprite;
	static Dictionary<string,int> dm;
	
void Awake()
{
	ReadTextFile();
	
	// With no saved choice the game falls back to English. ToEnglish then saves it, so later runs
	// go through the switch.
	if(!PlayerPrefs.HasKey("Language"))
	{
		CSGameManager.Instance.Localize = EnmLocalize.English;
		ToEnglish();
		return;
	}
	// 0: chinese  1: English – uGUILocalizationScript
	CurrentLanguage = PlayerPrefs.GetString("Language");
	
	switch(CurrentLanguage)
	{
		case "Chinese":
			CSGameManager.Instance.Localize = EnmLocalize.Chinese;
			ToChinese();
		break;
		case "English":
			CSGameManager.Instance.Localize = EnmLocalize.English;
			ToEnglish();
		break;
		case "SimplifiedChinese":
			CSGameManager.Instance.Localize = EnmLocalize.SimplifiedChinese;
			TosimplifiedChinese();
		break;
		// Any stored value that is not recognized also falls back to English.
		default:
			CSGameManager.Instance.Localize = EnmLocalize.English;
			ToEnglish();
		break;
	}

}

void start()
{
	Texts = null;
}
public void ToChinese()
	{
		
	CurrentLanguage = "Chinese";	
	PlayerPrefs.SetString("Language", CurrentLanguage);	
	GameObject[] charactors = null ;
	FindAllText();
	
	for(int i=0;i<BtnObject.Length;i++)
			BtnObject[i].GetComponent<Image>().sprite = UnChoosedSprite;
			
		BtnObject[0].GetComponent<Image>().sprite = ChoosedSprite;
		
	foreach(GameObject Text in Texts)
	{
		// Objects whose name has no entry in the table keep their current text.
		if(Chinese.ContainsKey(Text.name)
				&& Text.GetComponent<uGUILocalization>() != null)
		{
			Text.GetComponent<uGUILocalization>().changeText(Chinese[Text.name]);
		}
		else
		if(Text.GetComponent<uGUILocalization>() == null)
		{
		}
	}
	
		if(charactors == null)
		{
			charactors = GameObject.FindGameObjectsWithTag("Charactor");
		}
		
		// Every Charactor-tagged object must carry ChangeCharactorButton, or this call throws.
		foreach(GameObject charactor in charactors)
		{
			charactor.GetComponent<ChangeCharactorButton>().NameLocallize();
			
		}
		
	// The lookup by this exact clone name checks that the start menu exists before its singleton
	// is called.
	if(GameObject.Find("StartMenu(Clone)") != null)
	{
		CSStartMenu.Instance.Localize(EnmLocalize.Chinese);
	}
	
		
		
	}
	
public void ToEnglish()
	{
		
	CurrentLanguage = "English";
	PlayerPrefs.SetString("Language", CurrentLanguage);
		
	GameObject[] charactors = null ;
	
	for(int i=0;i<BtnObject.Length;i++)
			BtnObject[i].GetComponent<Image>().sprite = UnChoosedSprite;
			
	BtnObject[1].GetComponent<Image>().sprite = ChoosedSprite;
		
	FindAllText();
	
	foreach(GameObject Text in Texts)
	{
		if(English.ContainsKey(Text.name)
				&& Text.GetComponent<uGUILocalization>() != null)
		{
			Text.GetComponent<uGUILocalization>().changeText(English[Text.name]);
		}
		else
		if(Text.GetComponent<uGUILocalization>() == null){
			 
			Debug.Log(Text.name + " don,t have uGUILocalizetionScript");
		}
			
	}
	
		if(charactors == null)
		{
			charactors = GameObject.FindGameObjectsWithTag("Charactor");
		}
		
		foreach(GameObject charactor in charactors)
		{
			charactor.GetComponent<ChangeCharactorButton>().NameLocallize();
		}
		
	if(GameObject.Find("StartMenu(Clone)") != null)
	{
		CSStartMenu.Instance.Localize(EnmLocalize.English);
	}
		
	
		
	}
	
	public void TosimplifiedChinese()
	{
	CurrentLanguage = "SimplifiedChinese";
	PlayerPrefs.SetString("Language", CurrentLanguage);
		
	GameObject[] charactors = null ;
		
	FindAllText();
		
	for(int i=0;i<BtnObject.Length;i++)
	
			BtnObject[i].GetComponent<Image>().sprite = UnChoosedSprite;
			
		BtnObject[2].GetComponent<Image>().sprite = ChoosedSprite;
		
	foreach(GameObject Text in Texts)
	{
		if(simplifiedChinese.ContainsKey(Text.name)
				&& Text.GetComponent<uGUILocalization>() != null)
		{
			Text.GetComponent<uGUILocalization>().changeText(simplifiedChinese[Text.name]);
		}
		else
		if(Text.GetComponent<uGUILocalization>() == null)
		{
			 
			Debug.Log(Text.name + " don,t have uGUILocalizetionScript");
		}
			
	}

		if(charactors == null)
		{
			charactors = GameObject.FindGameObjectsWithTag("Charactor");
		}
		
		foreach(GameObject charactor in charactors)
		{
			charactor.GetComponent<ChangeCharactorButton>().NameLocallize();
			
		}
		
	if(GameObject.Find("StartMenu(Clone)") != null)
	{
		CSStartMenu.Instance.Localize(EnmLocalize.SimplifiedChinese);
	}
		
	}
void FindAllText()
	{
		// The search runs only once and is cached. FindGameObjectsWithTag returns only active
		// objects, so objects activated later are not included.
		if(Texts == null)
		{
	    	Texts = GameObject.FindGameObjectsWithTag("Text");
		}
	}
	
	void ReadTextFile()
	{
		string data = LanguageTextFile.text;
		textLineSplit = data.Split('\n');
		 
		// Starting at 1 means the first line is never read as an entry. Columns are key, Chinese,
		// English and simplified Chinese, separated by tabs.
		for(int i=1;i<textLineSplit.Length;i++)
		{
			textCharSplit = textLineSplit[i].Split('\t');
			// Rows with fewer than four columns, blank lines included, are skipped. A repeated key
			// makes Add throw.
			if(textCharSplit.Length < 4)
				continue;
			Chinese.Add(textCharSplit[0],textCharSplit[1]);
			English.Add(textCharSplit[0],textCharSplit[2]);
			simplifiedChinese.Add(textCharSplit[0],textCharSplit[3]);
		}
		
	}
}
