using UnityEngine;

/// <summary>
/// Element advantage: water beats fire, fire beats wind, wind beats earth and earth beats water.
/// The attacker's bonus is +advantage against the element it beats and -advantage against the one
/// that beats it; any other pair, or none, gives 0.
/// </summary>
public class Elements : MonoBehaviour {

	private static Elements manager;
	public float advantage = 0.25f;

	public static Elements Manager{
		get{
			if(manager == null){
				manager = FindObjectOfType(typeof(Elements)) as Elements;

				if(manager == null){
					manager = ((GameObject)Instantiate(Resources.Load("System/ElementsManager", typeof(GameObject)))).GetComponent<Elements>();
					manager.gameObject.name = "ElementsManager";
				}
			}

			return manager;
		}
	}

	public void Awake(){
		DontDestroyOnLoad(gameObject);
		if(manager == null){
			manager = this;
		}
	}

	public float GetElementValue(ElementAffinity attack, ElementAffinity defend){
		if(Beats(attack) == defend && defend != ElementAffinity.none) return advantage;
		if(Beats(defend) == attack && attack != ElementAffinity.none) return -advantage;
		return 0f;
	}

	private ElementAffinity Beats(ElementAffinity element){
		switch(element){
		case ElementAffinity.water: return ElementAffinity.fire;
		case ElementAffinity.fire: return ElementAffinity.wind;
		case ElementAffinity.wind: return ElementAffinity.earth;
		case ElementAffinity.earth: return ElementAffinity.water;
		}
		return ElementAffinity.none;
	}
}
