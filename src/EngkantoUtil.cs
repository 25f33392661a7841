/// <summary>
/// Maps an element to the name of its icon sprite, for UI that shows an engkanto's element.
/// </summary>
public class EngkantoUtil{
	
	public EngkantoUtil ()
	{
	}
	
	public static string GetElementSpriteName(ElementAffinity element)
	{
		string name = string.Empty;
		switch(element)
		{
		// No element gives an empty name, and wind uses the air sprite.
		case ElementAffinity.none:
			name = string.Empty;
			break;
		case ElementAffinity.fire:
			 name = "fire_element";	
			break;
		case ElementAffinity.water:
			 name = "water_element";	
			break;
		case ElementAffinity.wind:
			 name = "air_element";	
			break;
		case ElementAffinity.earth:
			 name = "earth_element";	
			break;
		}
		
		return name;
	}
}
