/*
 * Loads the unlock state of hair, clothes, hats and characters by combining tab-separated
 * TextAsset tables with digit strings in PlayerPrefs, one digit per item index. Awake first seeds
 * the four strings when any of them is missing, then runs the same five readers in either case.
 * Each reader walks the rows after the header and hands every row to every button carrying the
 * matching tag, and each button keeps only its own index. ReadMoneyData puts the saved or default
 * coin balance on the Money label, which the shop buttons later parse.
 */
using UnityEngine;
using UnityEngine.UI;
using System;  
using System.Text;

// usage(Data Type): Cloth(CT), Hair(HR),(HA)Hat, Character(CH)

public class DataManager : MonoBehaviour {
	public TextAsset HairDataTextFile;
	public TextAsset ClothDataTextFile;
	public TextAsset CharDataTextFile;
	public TextAsset HatDataTextFile;
	public TextAsset MoneyDataTextFile;
	public GameObject Money;
	
	private string[] textLineSplit;
	private string[] textCharSplit;
	
	private string money;
	
	void Awake(){
		// Only these four keys are checked. "PlayerMoney" is seeded separately by ReadMoneyData.
		if(PlayerPrefs.HasKey("HatData")&&PlayerPrefs.HasKey("HairData")&&PlayerPrefs.HasKey("CharactorData")&&PlayerPrefs.HasKey("ClothesData")){
			ReadHairData();
			ReadClothData();
			ReadHatData();
			ReadCharData();
			ReadMoneyData();
			
		}
		else{//initial
			PlayerPrefs.SetInt("InitailGame", 1);
			PlayerPrefs.SetString("HatData","02000000000000");
			PlayerPrefs.SetString("HairData","2221222000000000");
			PlayerPrefs.SetString("CharactorData","0001000");
			PlayerPrefs.SetString("ClothesData","000000000000000022200000000000000001222");
			
			ReadHairData();
			ReadClothData();
			ReadHatData();
			ReadCharData();
			ReadMoneyData();
		}
	}
	
	
	public void ReadHairData(){
		string hairStr;
		char[] hairStrChar;
		
		GameObject[] hairs = null;

		string hair_index;
		string hair_name;
		int Hair_cost;
		int Hair_unlock;
		
		string HairString = HairDataTextFile.text;
		textLineSplit = HairString.Split('\n');
		hairStr = PlayerPrefs.GetString("HairData", "2221222000000000");
		hairStrChar = hairStr.ToCharArray();
		// Every line after the header needs at least five tab fields: columns 0, 2, 3 and 4 hold
		// the index, name, cost and default unlock digit. A line with fewer fields throws
		// IndexOutOfRangeException.
		for(int i = 1; i < textLineSplit.Length; i++){//第一行是概述,跳過
			textCharSplit = textLineSplit[i].Split('\t');
			hair_index = textCharSplit[0];
			hair_name = textCharSplit[2];
			Hair_cost = int.Parse(textCharSplit[3]);
			// The saved digit decides in practice: when the two differ it is used, and when they
			// match both give the same number. With row index 3, table digit "0" and HairData
			// "2221222000000000", Hair_unlock becomes 1. A non-digit character gives -1 from
			// GetNumericValue.
			if(textCharSplit[4] !=  Convert.ToString(hairStrChar[int.Parse(hair_index)])){//playerpref是否正確
				Hair_unlock = (int) Char.GetNumericValue(hairStrChar[int.Parse(hair_index)]);
			}
			else{
				Hair_unlock = int.Parse(textCharSplit[4]);
			}
			
			// The tag lookup runs once per call and returns only active objects, so hidden buttons
			// receive no data.
			if (hairs == null){
				hairs = GameObject.FindGameObjectsWithTag("Hair");
			}
			foreach(GameObject hair in hairs){
				hair.GetComponent<ChangeHairButton>().ReadData(hair_index, hair_name, Hair_cost, Hair_unlock);
			}
		}
	}
	
	public void ReadClothData(){
		string clothStr;
		char[] clothStrChar;
		
		GameObject[] clothes = null;

		string cloth_index;
		string cloth_name;
		int Cloth_cost;
		int Cloth_unlock;
		
		string ClothString = ClothDataTextFile.text;
		textLineSplit = ClothString.Split('\n');
		clothStr = PlayerPrefs.GetString("ClothesData", "000000000000000022200000000000000001222");
		clothStrChar = clothStr.ToCharArray();
		for(int i = 1; i < textLineSplit.Length; i++){//第一行是概述,跳過
			textCharSplit = textLineSplit[i].Split('\t');
			cloth_index = textCharSplit[0];
			cloth_name = textCharSplit[2];
			Cloth_cost = int.Parse(textCharSplit[3]);
			if(textCharSplit[4] !=  Convert.ToString(clothStrChar[int.Parse(cloth_index)])){//playerpref是否正確
				Cloth_unlock = (int) Char.GetNumericValue(clothStrChar[int.Parse(cloth_index)]);
			}
			else{
				Cloth_unlock = int.Parse(textCharSplit[4]);
			}
			
			if (clothes == null){
				clothes = GameObject.FindGameObjectsWithTag("Cloth");
			}
			foreach(GameObject cloth in clothes){
				cloth.GetComponent<ChangeClothButton>().ReadData(cloth_index, cloth_name, Cloth_cost, Cloth_unlock);
			}
		}
	}
	public void ReadHatData(){
		string hatStr;
		char[] hatStrChar;
		
		GameObject[] hats = null;

		string hat_index;
		string hat_name;
		int Hat_cost;
		int Hat_unlock;
		
		string HatString = HatDataTextFile.text;
		textLineSplit = HatString.Split('\n');
		hatStr = PlayerPrefs.GetString("HatData", "02000000000000");
		hatStrChar = hatStr.ToCharArray();
		for(int i = 1; i < textLineSplit.Length; i++){//第一行是概述,跳過
			textCharSplit = textLineSplit[i].Split('\t');
			hat_index = textCharSplit[0];
			hat_name = textCharSplit[2];
			Hat_cost = int.Parse(textCharSplit[3]);
			if(textCharSplit[4] !=  Convert.ToString(hatStrChar[int.Parse(hat_index)])){//playerpref是否正確
				Hat_unlock = (int) Char.GetNumericValue(hatStrChar[int.Parse(hat_index)]);
			}
			else{
				Hat_unlock = int.Parse(textCharSplit[4]);
			}
			
			if (hats == null){
				hats = GameObject.FindGameObjectsWithTag("Hat");
			}
			foreach(GameObject hat in hats){
				hat.GetComponent<ChangeHatButton>().ReadData(hat_index, hat_name, Hat_cost, Hat_unlock);
			}
		}
	}
	
	public void ReadCharData(){
		string charStr;
		char[] charStrChar;
		
		GameObject[] charactors = null;
		
		string charactor_name;
		string charactor_type;
		int everstar;
		int[] star = new [] {0,0,0,0};
		// Each channel starts at 255 but is overwritten from columns 7 to 9 of every row. The star
		// and color arrays are reused across rows, and their elements are passed by value into
		// each ReadData call.
		float[] color = new float[] {0xFF,0xFF,0xFF};//預防未被指定而無值,會發生錯誤
		int charactor_unlock;
		
		string CharString = CharDataTextFile.text;
		textLineSplit = CharString.Split('\n');
		charStr = PlayerPrefs.GetString("CharactorData", "0001000");
		charStrChar = charStr.ToCharArray();
		// Character rows hold name, type and everstar, then four star values, three colour values
		// and the default unlock digit in column 10.
		for(int i = 1; i < textLineSplit.Length; i++){//第一行是概述,跳過
			textCharSplit = textLineSplit[i].Split('\t');
			charactor_name = textCharSplit[0];
			charactor_type = textCharSplit[1];
			everstar = int.Parse(textCharSplit[2]);
			star[0] = int.Parse(textCharSplit[3]);
			star[1] = int.Parse(textCharSplit[4]);
			star[2] = int.Parse(textCharSplit[5]);
			star[3] = int.Parse(textCharSplit[6]);
			color[0] = int.Parse(textCharSplit[7]);
			color[1] = int.Parse(textCharSplit[8]);
			color[2] = int.Parse(textCharSplit[9]);
			// The saved digit is checked and read at the index given by the row's name.
			if(textCharSplit[10] !=  Convert.ToString(charStrChar[int.Parse(charactor_name)])){//playerpref是否正確
				charactor_unlock = (int) Char.GetNumericValue(charStrChar[int.Parse(charactor_name)]);
			}
			else{
				charactor_unlock = int.Parse(textCharSplit[10]);
			}
			
			if (charactors == null){
				charactors = GameObject.FindGameObjectsWithTag("Charactor");
			}
			foreach(GameObject charactor in charactors){
				charactor.GetComponent<ChangeCharactorButton>().ReadData(charactor_name, charactor_type, everstar, star[0], star[1],star[2], star[3], color[0], color[1], color[2], charactor_unlock);
			}
		}
	}
	
	public void ReadMoneyData(){
		string MoneyString = MoneyDataTextFile.text;
		textLineSplit = MoneyString.Split('\n');
		for(int i = 1; i < textLineSplit.Length; i++){//第一行是概述,跳過
			textCharSplit = textLineSplit[i].Split('\t');
			// The first data row seeds "PlayerMoney" from column 0 when the key is absent. Later
			// rows, and later runs, read the saved string, so the table value only counts until
			// the key exists.
			if(!PlayerPrefs.HasKey("PlayerMoney")){//若無PlayerMoney
				money = textCharSplit[0];
				PlayerPrefs.SetString("PlayerMoney", money);
			}
			else{//從playerpref找
				money = PlayerPrefs.GetString("PlayerMoney", money);
			}
			Money.GetComponent<Text>().text = money;
		}
	}

}
