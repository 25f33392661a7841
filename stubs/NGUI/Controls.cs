// Stand-in for the NGUI controls and helpers the scripts use (root, panel, camera, slider, scroll
// bar, checkbox, grid, localization) and the studio's NGUI add-ons (paged and draggable panels).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange;
}

public class UICamera : MonoBehaviour { }

/// <summary>Holds a value from 0 to 1; a change is sent to eventReceiver's functionName.</summary>
public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	float value = 1f;

	public float sliderValue
	{
		get { return value; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == this.value) return;
			this.value = v;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIScrollBar : MonoBehaviour
{
	float value;

	public float scrollValue { get { return value; } set { this.value = Mathf.Clamp01(value); } }
}

/// <summary>A click checks it (a radio button unchecks the others under radioButtonRoot, a plain
/// checkbox toggles); the check sprite shows the state. A state set before its Start is also the
/// state it starts with (startsChecked, which the scripts read when a cell wakes).</summary>
public class UICheckbox : MonoBehaviour
{
	public UISprite checkSprite;
	public bool startsChecked = true;
	public Transform radioButtonRoot;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	bool isCheckedValue;
	bool initialized;

	void Awake()
	{
		if (!initialized) Set(startsChecked);
	}

	void OnClick()
	{
		if (enabled) isChecked = radioButtonRoot != null || !isChecked;
	}

	public bool isChecked { get { return isCheckedValue; } set { Set(value); } }

	void Set(bool state)
	{
		initialized = true;
		if (!started) startsChecked = state;
		if (radioButtonRoot != null && !state && isCheckedValue) return;
		if (radioButtonRoot != null && state)
			foreach (UICheckbox other in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (other != this && other.radioButtonRoot == radioButtonRoot && other.isCheckedValue) other.Apply(false);
		Apply(state);
	}

	void Apply(bool state)
	{
		bool changed = isCheckedValue != state;
		isCheckedValue = state;
		if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
		if (changed && eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Lays its active children out in rows of maxPerLine cells.</summary>
public class UIGrid : MonoBehaviour
{
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : i, y = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(x * cellWidth, -y * cellHeight, 0f);
			i++;
		}
	}
}

/// <summary>The text table: each language is a TextAsset of "key = value" lines, named after the
/// language. A key that the table lacks is returned as it is.</summary>
public class Localization : MonoBehaviour
{
	static Localization current;
	public TextAsset[] languages;
	string language;
	readonly Dictionary<string, string> table = new Dictionary<string, string>();

	public static Localization instance
	{
		get
		{
			if (current == null) current = FindObjectOfType(typeof(Localization)) as Localization;
			return current;
		}
	}

	void Awake()
	{
		current = this;
		if (language == null && languages != null && languages.Length > 0) currentLanguage = languages[0].name;
	}

	public string currentLanguage
	{
		get { return language; }
		set
		{
			TextAsset asset = languages?.FirstOrDefault(a => a.name == value);
			if (asset == null) return;
			language = value;
			table.Clear();
			foreach (string line in asset.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) table[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
			}
		}
	}

	public string Get(string key) { return key != null && table.TryGetValue(key, out string v) ? v : key; }
}

public static class NGUITools
{
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		return go == null ? null : go.GetComponentInParent<T>();
	}
}

/// <summary>The studio's paged panel: its children are pages, one shown at a time.</summary>
public class UIPagedPanel : MonoBehaviour
{
	public int currentPage;

	public void PageNext() { if (currentPage < transform.childCount - 1) currentPage++; }

	public void PagePrev() { if (currentPage > 0) currentPage--; }
}

/// <summary>The studio's draggable panel; it only holds the contents that drag it.</summary>
public class UIDraggablePanelEdited : MonoBehaviour { }

public class UIDragPanelContentsEdited : MonoBehaviour
{
	public UIDraggablePanelEdited draggablePanel;
}

/// <summary>A click plays the tweens of tweenTarget forward, while this component is enabled.</summary>
public class UIButtonTween : MonoBehaviour
{
	public GameObject tweenTarget;

	void OnClick()
	{
		if (!enabled || tweenTarget == null) return;
		foreach (UITweener tween in tweenTarget.GetComponents<UITweener>()) tween.Play(true);
	}
}
