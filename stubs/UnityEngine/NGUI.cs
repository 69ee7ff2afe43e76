// Stand-in for the NGUI kit: widgets (UISprite, UILabel, UITexture), UIGrid, UIButton,
// UIScrollView and the TweenAlpha and TweenScale tweeners, played by the frame loop in unscaled
// time. Nothing is drawn: a label prints its text and a sprite its sprite name when set.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public float alpha = 1;
}

public class UISprite : UIWidget
{
	string sprite;

	public string spriteName
	{
		get { return sprite; }
		set
		{
			sprite = value;
			Console.WriteLine("sprite " + gameObject.name + ": " + value);
		}
	}
}

public class UILabel : UIWidget
{
	string label = string.Empty;

	public string text
	{
		get { return label; }
		set
		{
			label = value;
			Console.WriteLine("label " + gameObject.name + ": " + value);
		}
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

/// <summary>Lines its children up in one column, ordered by name.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellHeight = 60;

	public void Reposition()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
			children.Add(transform.GetChild(i));
		children.Sort((a, b) => string.CompareOrdinal(a.gameObject.name, b.gameObject.name));
		for (int i = 0; i < children.Count; i++)
			children[i].position = transform.position + new Vector3(0, -cellHeight * i, 0);
	}
}

/// <summary>A click runs the onClick list, the scene's bindings, while the button is enabled.</summary>
public class UIButton : MonoBehaviour
{
	public string normalSprite;
	public List<Action> onClick = new List<Action>();

	void OnClick()
	{
		if (enabled)
			foreach (Action action in onClick)
				action();
	}
}

public class UIScrollView : MonoBehaviour
{
	public void MoveRelative(Vector3 relative)
	{
		transform.position = transform.position + relative;
	}
}

/// <summary>Goes from `from` to `to` over duration after delay; when done it disables itself and runs onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
	public float delay;
	public float duration = 1;
	public List<Action> onFinished = new List<Action>();
	float factor;
	float wait = -1;

	protected abstract void Sample(float factor);

	public void PlayForward()
	{
		enabled = true;
	}

	public void ResetToBeginning()
	{
		factor = 0;
		wait = -1;
		Sample(0);
	}

	void Update()
	{
		if (wait < 0)
			wait = delay;
		if (wait > 0)
		{
			wait = Math.Max(0, wait - Time.unscaledDeltaTime);
			return;
		}
		factor = duration > 0 ? Math.Min(1, factor + Time.unscaledDeltaTime / duration) : 1;
		Sample(factor);
		if (factor < 1)
			return;
		enabled = false;
		factor = 0;
		wait = -1;
		foreach (Action action in onFinished.ToArray())
			action();
	}

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.factor = 0;
		tween.wait = -1;
		tween.enabled = true;
		return tween;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1;
	public float to = 1;

	protected override void Sample(float factor)
	{
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null)
			widget.alpha = from + (to - from) * factor;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget != null ? widget.alpha : 1;
		tween.to = alpha;
		return tween;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float factor)
	{
		transform.localScale = from + (to - from) * factor;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale tween = Begin<TweenScale>(go, duration);
		tween.from = go.transform.localScale;
		tween.to = scale;
		return tween;
	}
}
