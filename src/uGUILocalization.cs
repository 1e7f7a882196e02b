/*
 * Puts a localized string into its object's Text, turning <no> into spaces and <br> into line
 * breaks, and can change the alignment for long keys.
 */
using UnityEngine;
using UnityEngine.UI;
public class uGUILocalization : MonoBehaviour
{
	bool TextChange = false;
	public bool NoChangeThis = false;
	string m_Text;
	public void changeText( string key)
	{
		string AKey = key.Replace("<no>"," ");
		this.gameObject.GetComponent<Text>().text = AKey.Replace("<br>","\n");
		
		if(!NoChangeThis)
		{
			// Length is measured on the raw key before the replacements. A key of exactly 12
			// characters leaves the alignment as it was.
			if(key.Length > 12)
			{
				this.gameObject.GetComponent<Text>().alignment = TextAnchor.UpperLeft;
				TextChange = true;
			}
			else
				if(key.Length < 12 && TextChange)
			{
				this.gameObject.GetComponent<Text>().alignment = TextAnchor.MiddleLeft;
			}	
		}
	}    
}
