using UnityEngine;

/// <summary>
/// Attaching this script to an object will make dragging it by the mouse or touch flip the pages
/// of the paged panel it belongs to.
/// </summary>
[AddComponentMenu("NGUI/NorviVia/Drag Page Contents")]
[ExecuteInEditMode]
public class UIDragPage : MonoBehaviour
{
	/// <summary>
	/// Paged panel whose pages are flipped by dragging.
	/// </summary>

	public UIPagedPanel draggablePanel;
	Vector3 DragDirection;
	bool dragged = false;
	public string pageName;

	[HideInInspector][SerializeField] public UIPanel panel;      // deprecated

	UIButtonEvent button;

	void Awake ()
	{
		button = GetComponent<UIButtonEvent>();
		// Legacy functionality, kept for backwards compatibility. This functionality is now automatic.
		if (panel != null)
		{
			if (draggablePanel == null)
			{
				draggablePanel = panel.GetComponent<UIPagedPanel>();

				if (draggablePanel == null)
				{
					draggablePanel = panel.gameObject.AddComponent<UIPagedPanel>();
				}
			}
			// Cleared so this migration does not run again.
			panel = null;
		}
	}

	void Start ()
	{
		// Falls back to the nearest UIPagedPanel in the parents when none was assigned or
		// migrated.
		if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIPagedPanel>(gameObject);
	}

	/// <summary>
	/// Remember the direction of the drag.
	/// </summary>

	void OnDrag (Vector2 delta)
	{
		if (enabled && gameObject.active)
		{
			if (draggablePanel != null)
			{
				// Only the latest delta's direction is kept, so the last movement of the drag
				// decides the flip.
				DragDirection = delta.normalized;
				dragged = true;
				if(button)
				{
					button.dragging = false;
				}
			}
		}
	}

	void OnPress(bool isPressed)
	{

		if(!isPressed && draggablePanel != null && dragged)
		{
			// Swipe left advances and swipe right goes back. A purely vertical final delta flips
			// nothing.
			if(DragDirection.x < 0)
			{
				draggablePanel.PageNext();
			}
			else if(DragDirection.x > 0)
			{
				draggablePanel.PagePrev();
			}
			dragged = false;
			if(button)
			{
				// Keeps the button's Send returning early until its next press or drag clears
				// this.
				button.dragging = true;
			}
		}
		else if(button)
		{
			button.dragging = false;
		}
	}
}
