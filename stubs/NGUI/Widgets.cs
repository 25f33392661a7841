// Stand-in for the NGUI widgets the scripts use. Nothing is drawn: a widget keeps its text, sprite
// name, colour and depth, which the host prints.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
	public int depth;

	public float alpha { get { return color.a; } set { color.a = value; } }

	public virtual void MakePixelPerfect() { }
}

public class UIAtlas : MonoBehaviour { }

public class UIFont : MonoBehaviour { }

public class UISprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled }

	public UIAtlas atlas;
	public string spriteName = "";
	public float fillAmount = 1f;
	public bool invert;
	Type spriteType;

	public virtual Type type { get { return spriteType; } set { spriteType = value; } }
}

public class UISlicedSprite : UISprite { }

public class UIFilledSprite : UISprite { }

public class UILabel : UIWidget
{
	public string text = "";
	public UIFont font;
	public int lineWidth;
	public bool shrinkToFit;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
	public Shader shader;
}
