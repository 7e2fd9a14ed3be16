// Stand-in for the NGUI widget kit (not here): the widgets hold the values the scripts set and read,
// nothing is drawn. Buttons, sliders and popup lists call their onClick/onChange delegates as NGUI does.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public float alpha = 1f;
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}

public class UISlider : MonoBehaviour
{
	public static UISlider current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float _fValue = 1f;

	// Setting a new value calls onChange, as a drag of the thumb does.
	public float value
	{
		get { return _fValue; }
		set
		{
			value = Mathf.Clamp01(value);
			if (_fValue == value) return;
			_fValue = value;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}

public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public string value;
}

public class UIButton : MonoBehaviour
{
	public static UIButton current;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	public bool isEnabled { get { return enabled; } }

	protected virtual void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		EventDelegate.Execute(onClick);
		current = null;
	}
}

public class UICamera : MonoBehaviour
{
	// -1 for the left mouse button, -2 for the right.
	public static int currentTouchID = -1;
}

public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public static void Execute(List<EventDelegate> list)
	{
		// A handler's exception is logged and the next handler still runs.
		foreach (EventDelegate d in list.ToArray())
			if (d.target != null)
				Player.Run(() => d.target.GetType().GetMethod(d.methodName, BindingFlags.Instance | BindingFlags.Public).Invoke(d.target, null));
	}
}
