/*
 * Shared button tint colours. Channels run from 0 to 1, so dividing by 255f converts 0–255 values
 * into that range.
 */
using UnityEngine;

public class CSGlobal 
{
	public static Color ButtonColor_None = new Color(1, 1, 1);
    public static Color ButtonColor_Normal = new Color(200f / 255f, 150f / 255f, 0.0f);
	public static Color ButtonColor_Select = new Color(0.0f, 1.0f, 1.0f);
	public static Color ButtonColor_CanNotSelect = new Color(255f / 255f, 70f / 255f, 70f / 255f);
	public static Color ButtonColor_MaxValue = new Color(1, 1, 0);
}
