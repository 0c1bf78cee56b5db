// Stand-in for NGUI's widgets (Tasharen NGUI: UIWidget, UILabel, UIBasicSprite, UISprite, UITexture, UIAtlas, UIFont): keeps their values; draws nothing.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint(float relative) { this.relative = relative; }
		public void Set(float relative, float absolute) { this.relative = relative; this.absolute = Mathf.RoundToInt(absolute); }
	}

	public Color color = Color.white;
	public int width = 100, height = 100, depth;
	public bool autoResizeBoxCollider;
	public readonly AnchorPoint leftAnchor = new AnchorPoint(0f), rightAnchor = new AnchorPoint(1f), bottomAnchor = new AnchorPoint(0f), topAnchor = new AnchorPoint(1f);

	public float alpha { get { return color.a; } set { color.a = value; } }

	public void SetAnchor(Transform t) { leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t; }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public string text = "";
	public Effect effectStyle;
	public Color effectColor, gradientTop, gradientBottom;
	public Vector2 effectDistance;
	public bool applyGradient;

	/// <summary>
	/// Here this is just the widget's width and height, not the size of the printed text as NGUI
	/// measures it.
	/// </summary>
	public Vector2 printedSize { get { return new Vector2(width, height); } }
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced }

	public Type type;
}

public class UISprite : UIBasicSprite
{
	public string spriteName;
	public UIAtlas atlas;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
	public Material material;
	public Shader shader;
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UIAtlas : MonoBehaviour
{
}

public class UIFont : MonoBehaviour
{
	public UIFont replacement;
}
