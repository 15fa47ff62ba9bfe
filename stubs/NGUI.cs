// Stand-in for the NGUI widgets and helpers the scripts call. A widget keeps what it shows (text,
// sprite name, texture, colour, alpha); the host's `show` command prints it.
using UnityEngine;

/// <summary>
/// Widgets here only hold the values they would show and draw nothing, and UIGrid.Reposition has an
/// empty body, unlike NGUI, where it lays the grid's children out again.
/// </summary>
public class UIWidget : MonoBehaviour
{
	public float alpha = 1f;
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int fontSize;
	public Font trueTypeFont;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIGrid : MonoBehaviour
{
	public void Reposition()
	{
	}
}

public class UIScrollView : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick()
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		go.name = prefab.name;
		go.transform.SetParent(parent.transform);
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go;
	}
}

public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration;

	float m_fElapsed;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tp = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
		tp.from = go.transform.localPosition;
		tp.to = pos;
		tp.duration = duration;
		tp.m_fElapsed = 0f;
		tp.enabled = true;
		return tp;
	}

	void Update()
	{
		m_fElapsed += Time.deltaTime;
		float t = duration <= 0f ? 1f : System.Math.Min(1f, m_fElapsed / duration);
		transform.localPosition = from + (to - from) * t;
		if (t >= 1f)
		{
			enabled = false;
		}
	}
}
