// Stand-in for the NGUI plug-in's widgets: they keep what the game sets; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha { get => color.a; set => color.a = value; }
	public Color color = Color.white;
	public int width, height;
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public bool applyGradient;
	public Color gradientTop = Color.white, gradientBottom = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public class UIInput : MonoBehaviour
{
	public string value = string.Empty;
	public string defaultText = string.Empty;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

/// <summary>A click flips its value.</summary>
public class UIToggle : MonoBehaviour
{
	public bool value;
	void OnClick() => value = !value;
}

public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
	public List<Transform> GetChildList() => transform.children.ToList();
}

public class UITable : MonoBehaviour
{
	public bool repositionNow;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1;
	public void Invalidate(bool includeChildren) { }
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight;
}

public class UIFont : MonoBehaviour { }

public class UICamera : MonoBehaviour
{
	public static Camera currentCamera = new Camera();
}

/// <summary>Reveals its label's text over a few frames, then clears mActive.</summary>
public class TypewriterEffect : MonoBehaviour
{
	public const int Frames = 5;
	public bool mActive;
	int left;
	public void ResetToBeginning() { mActive = true; left = Frames; }
	public void Finish() { mActive = false; left = 0; }
	void Update()
	{
		if (mActive && --left <= 0) mActive = false;
	}
}

public static class NGUITools
{
	/// <summary>A new active object under parent holding a new component of each type that prefab holds.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab) => Engine.Clone(parent, prefab);
	public static GameObject AddChild(GameObject parent) => Engine.Clone(parent, null);
}

/// <summary>Stand-in for the iOS store plug-in: a purchase never pays, the pages it would open are printed.</summary>
public static class AppStore
{
	public static void BuySomething(string productId, string receiver, string user, string count) =>
		Debug.Log("AppStore: purchase of " + productId + " not paid (no store here)");
	public static void Pingjia() => Debug.Log("AppStore: would open the rating page");
	public static void Jiaqun(string url) => Debug.Log("AppStore: would open " + url);
}
