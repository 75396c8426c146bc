// Replaces the NGUI widgets the game calls (labels, sprites, inputs, toggles, sliders, grids, text lists), written from the game's calls.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of the widgets. Its parent is the nearest UIRect on the GameObjects above.</summary>
public class UIRect : MonoBehaviour
{
	float mAlpha = 1f;

	public UIRect parent
	{
		get
		{
			Transform t = transform.parent;
			while (t != null)
			{
				UIRect r = t.gameObject.GetComponent<UIRect>();
				if (r != null) return r;
				t = t.parent;
			}
			return null;
		}
	}

	public virtual float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value; }
	}
}

/// <summary>A drawn widget with a colour; alpha is the colour's alpha.</summary>
public class UIWidget : UIRect
{
	public Color color = new Color(1f, 1f, 1f, 1f);

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label != null) label.text = mValue;
		}
	}
}

/// <summary>A check box. Changing value runs onChange with UIToggle.current set to this toggle.
/// Turning on a toggle of a nonzero group turns the others of that group under the same root off first.</summary>
public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public int group;
	public Action onChange;
	bool mValue;

	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			if (value && group != 0)
			{
				Transform root = transform;
				while (root.parent != null) root = root.parent;
				List<UIToggle> all = new List<UIToggle>();
				Collect(root, all);
				foreach (UIToggle t in all)
				{
					if (t != this && t.group == group) t.value = false;
				}
			}
			mValue = value;
			UIToggle prev = current;
			current = this;
			try
			{
				if (onChange != null) onChange();
			}
			finally
			{
				current = prev;
			}
		}
	}

	static void Collect(Transform t, List<UIToggle> into)
	{
		UIToggle g = t.gameObject.GetComponent<UIToggle>();
		if (g != null) into.Add(g);
		foreach (Transform c in t) Collect(c, into);
	}
}

public class UISlider : MonoBehaviour
{
	public float value;
}

/// <summary>Lays its children out in one column, cellHeight apart, when repositionNow is set.</summary>
public class UIGrid : MonoBehaviour
{
	public bool repositionNow;
	public float cellHeight = 50f;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		int i = 0;
		foreach (Transform c in transform)
		{
			if (!c.gameObject.activeSelf) continue;
			c.localPosition = new Vector3(0f, -cellHeight * i, 0f);
			i++;
		}
	}
}

/// <summary>Keeps the added lines in order, at most paragraphHistory of them (oldest dropped).</summary>
public class UITextList : MonoBehaviour
{
	public int paragraphHistory = 50;
	readonly List<string> mLines = new List<string>();

	public IReadOnlyList<string> lines
	{
		get { return mLines; }
	}

	public void Add(string text)
	{
		mLines.Add(text ?? "");
		while (paragraphHistory > 0 && mLines.Count > paragraphHistory) mLines.RemoveAt(0);
	}

	public void Clear()
	{
		mLines.Clear();
	}
}
