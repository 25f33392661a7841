/*
 * Keeps one persistent localization manager that looks up strings through a cached Localization
 * instance and applies them to NGUI labels and sprites. The Manager property finds or creates the
 * instance, and Awake caches Localization.instance. SetLanguage and ReloadLanguage raise
 * UpdateLanguage so subscribers can re-localize their widgets.
 */
using UnityEngine;

public class Language : MonoBehaviour {
    public static Language manager;
    Localization loc;
		public delegate void LanguageChanged();
    public event LanguageChanged UpdateLanguage;

	/// <summary>
	/// Lazily returns the scene's Language, or else instantiates the LanguageManager prefab from
	/// Resources.
	/// </summary>
	public static Language Manager{
		get{
				if(manager == null){
					manager = FindObjectOfType(typeof(Language)) as Language;

					if(manager == null){
					manager = ((GameObject)Instantiate(Resources.Load("System/LanguageManager", typeof(GameObject)))).GetComponent<Language>();
					manager.gameObject.name = "LanguageManager";
					}
				}

				return manager;
			}
	}
	
	/// <summary>
	/// Both Localize overloads depend on loc being cached here.
	/// </summary>
	void Awake(){
		DontDestroyOnLoad(gameObject);
		if (manager == null) {
			manager = this;
		}
	   loc = Localization.instance;
	}

    public string Localize(string key) { // Function returns a string value
        return loc.Get(key);
    }

    public void Localize(string key, UIWidget w, string fontString) { //Function that changes the text if the widget used is UI Label or Changes the Sprite if the widget is UI Sprite
        if (loc != null) {
            var label = w as UILabel;
            var sprite = w as UISprite;

            // An empty fontString falls back to the font named by the "Fonts" key, loaded as a
            // prefab from Resources/Fonts.
            string font = (fontString == string.Empty)? loc.Get("Fonts") : fontString;
            var obj = (GameObject)Resources.Load("Fonts/" + font, typeof(GameObject));
            if (label != null) {
                label.font = obj.GetComponent<UIFont>();
                label.text = loc.Get(key);
            }

            // For a sprite, the localized value is used as the sprite name.
            if(sprite != null)
                sprite.spriteName = loc.Get(key);
        }
    }
		[ContextMenu("ReloadLanguage")]
    public void ReloadLanguage() {
        if (UpdateLanguage != null) {
            UpdateLanguage();
        }
    }

    /// <summary>
    /// Setting the language alone does not update text; raising UpdateLanguage lets subscribers
    /// refresh.
    /// </summary>
    public void SetLanguage(string lang) { // use this to test languages on inspector
        loc.currentLanguage = lang;
        if (UpdateLanguage != null) {
            UpdateLanguage();
        }
    }
}
