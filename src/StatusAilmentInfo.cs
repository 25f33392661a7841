/*
 * Fills a status ailment row with an icon and description text, optionally tinting the icon. The
 * icon depth is fixed at 1.
 */
using UnityEngine;

public class StatusAilmentInfo : Identity
{
	public UISprite statusIcon;
	public UILabel statusDesc;

	public void DesignateStatusAilment(string spriteName, string desc)
	{
		statusIcon.spriteName = spriteName;
		statusIcon.MakePixelPerfect();
		statusIcon.depth = 1;
		statusDesc.text = desc;
	}

	/// <summary>
	/// This overload also tints the icon. The other overload leaves the icon's current colour as it
	/// is.
	/// </summary>
	public void DesignateStatusAilment(string spriteName, string desc, Color color)
	{
		statusIcon.spriteName = spriteName;
		statusIcon.MakePixelPerfect();
		statusIcon.color = color;
		statusIcon.depth = 1;
		statusDesc.text = desc;
	}
}
