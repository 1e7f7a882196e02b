using UnityEngine;

/// <summary>
/// This script is now obsolete. It is kept around for backwards compatibility.
/// </summary>

[ExecuteInEditMode]
public class UISlicedSprite : UISprite
{
	/// <summary>
	/// Reading type always yields Sliced.
	/// </summary>
	public override Type type { get { return Type.Sliced; } }
}
