using UnityEngine;

/// <summary>
/// Simple sprite made to display tiles in a panel
/// </summary>

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite {
	/// <summary>
	/// Type is fixed to Tiled and never changes.
	/// </summary>
	override public UISprite.Type type { get { return UISprite.Type.Tiled; } }
}
