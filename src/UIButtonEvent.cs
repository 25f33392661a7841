using UnityEngine;

/// <summary>
/// Simple event-sending script. Attaching it to a game object will make it send the specified event
/// to the specified objects when the object it's attached to is clicked, pressed or released.
/// </summary>

[AddComponentMenu("NGUI/NorviVia/Interaction/Button Event")]
public class UIButtonEvent : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	public Trigger trigger = Trigger.OnPress;

	public TargetObject[] targets;

	public float ButtonFrequency = 0.25f;
	public bool dragging = false;
	private float ButtonFrequencyTimer = 0;

	void Update()
	{
		if (ButtonFrequencyTimer > 0)
		{
			// Counts down in seconds and stops at zero, so Send's exact-zero check can pass again.
			ButtonFrequencyTimer = Mathf.Clamp(ButtonFrequencyTimer - 1 * Time.deltaTime, 0, ButtonFrequency);
		}
	}

	void OnClick()
	{
		if (trigger == Trigger.OnClick)
		{
			Send();
		}
	}
	void OnPress(bool isPressed)
	{
		// OnRelease fires on the press(false) event, not on OnClick.
		if (isPressed && trigger == Trigger.OnPress || !isPressed && trigger == Trigger.OnRelease)
		{
			Send();
		}
	}

	void Send()
	{
		// UIDragPage sets this after a page flip, so swipes don't fire the targets.
		if (dragging)
		{
			return;
		}
		if (!enabled || !gameObject.active)
		{
			return;
		}

		// Cooldown: any time left blocks the send. With 0.25, presses under a quarter second apart
		// are dropped.
		if (ButtonFrequencyTimer != 0)
		{
			return;
		}
		ButtonFrequencyTimer = ButtonFrequency;
		for(int i = 0; i < targets.Length; i++)
		{
			if (targets[i].target != null && !string.IsNullOrEmpty(targets[i].functionName))
			{
				if (targets[i].includeChildren)
				{
					Transform[] ts = targets[i].target.GetComponentsInChildren<Transform>();
					// GetComponentsInChildren includes the target's own transform, so the target
					// receives the message too.
					foreach (Transform t in ts) t.gameObject.SendMessage(targets[i].functionName, targets[i].param, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					targets[i].target.SendMessage(targets[i].functionName, targets[i].param, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}

/// <summary>
/// Serializable object reference. Has to be made explicitly as Unity's inspector doesn't support nesting lists inside arrays, nor does it allow you to serialize the same object twice.
/// </summary>

[System.Serializable]
public class TargetObject
{
	public GameObject target;
	public bool includeChildren = false;
	public string functionName;
	public int param;
}
