// Stand-in for NGUI: UIRoot, UICamera, UIPanel, UIWidget, UILabel, UITexture, UISlider, UIPopupList, UIToggle, UIButton, NGUITools, Localization
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}

public class UICamera : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
}

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget
{
	private string m_text = "";
	[System.NonSerialized] private string m_shownText;
	[System.NonSerialized] private bool m_pending;

	// A new text shows (and prints) at once when the label is visible, else when it becomes visible.
	public string text
	{
		get { return m_text; }
		set
		{
			m_text = value ?? "";
			m_pending = false;
			if (m_text.Length == 0 || m_text == m_shownText)
				return;
			if (gameObject.activeInHierarchy)
				Show();
			else
				m_pending = true;
		}
	}

	void OnEnable()
	{
		if (m_pending)
			Show();
	}

	void OnDisable()
	{
		m_shownText = null;
	}

	void Show()
	{
		m_pending = false;
		m_shownText = m_text;
		EngineHost.output("[text] " + m_text);
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UISlider : MonoBehaviour
{
	private float m_value;

	public float value
	{
		get { return m_value; }
		set { m_value = Mathf.Clamp01(value); }
	}
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string value;
}

public class UIToggle : MonoBehaviour
{
	public bool value;
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}

	public static void DestroyChildren(Transform t)
	{
		while (t.childCount > 0)
		{
			Transform child = t.GetChild(0);
			child.SetParent(null);
			Object.Destroy(child.gameObject);
		}
	}
}

// No string table ships with the scripts: a key stands for its own text.
public static class Localization
{
	public static string language = "English";

	public static string Get(string key)
	{
		return key;
	}

	public static string Get(string key, bool warnIfMissing)
	{
		return key;
	}
}
