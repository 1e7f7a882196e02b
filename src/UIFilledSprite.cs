using UnityEngine;

/// <summary>
/// This script is now obsolete. It is kept around for backwards compatibility.
/// </summary>

[ExecuteInEditMode]
public class UIFilledSprite : UISprite
{
	/// <summary>
	/// Reading type always yields Filled.
	/// </summary>
	public override Type type { get { return Type.Filled; } }
}
