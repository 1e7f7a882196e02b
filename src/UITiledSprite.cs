using UnityEngine;

/// <summary>
/// This script is now obsolete. It is kept around for backwards compatibility.
/// </summary>

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	/// <summary>
	/// Overrides the Sliced override, so this type reports Tiled.
	/// </summary>
	public override Type type { get { return Type.Tiled; } }
}
