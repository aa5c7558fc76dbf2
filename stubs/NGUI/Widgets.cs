// Stand-in for NGUI's widgets and roots (UIWidget, UILabel, UISprite, UIFont, UIPanel, UIRoot,
// UIInput): they keep the state the scripts set; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget {
	public string text = "";
	public UIFont font;
}

public class UISprite : UIWidget {
	public string spriteName;

	/// <summary>
	/// There is no atlas here, so the sprite keeps its size.
	/// </summary>
	public void MakePixelPerfect () { }
}

public class UIFont : MonoBehaviour {
	public enum SymbolStyle { None, Uncolored, Colored }

	public int size = 32;

	/// <summary>
	/// A fixed-width measure in font units: each character is half a unit wide, a line one high.
	/// </summary>
	public Vector2 CalculatePrintedSize (string text, bool encoding, SymbolStyle symbolStyle) {
		return new Vector2 (text.Length * 0.5f, 1f);
	}
}

public class UIPanel : MonoBehaviour {
	public float alpha = 1f;
}

public class UIRoot : MonoBehaviour {
	public enum Scaling { PixelPerfect, FixedSize }

	public Scaling scalingStyle = Scaling.PixelPerfect;
	public int manualHeight = 960;
}

public class UIInput : MonoBehaviour {
	public string text = "";
}
