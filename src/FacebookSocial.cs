using UnityEngine;

/// <summary>
/// The game's wrapper around the Facebook plug-in: each request answers through its callback with
/// whether a session is open, and the name of the request.
/// </summary>
public class FacebookSocial : MonoBehaviour {

	private static FacebookSocial manager;

	public static FacebookSocial Manager{
		get{
			if(manager == null){
				manager = FindObjectOfType(typeof(FacebookSocial)) as FacebookSocial;

				if(manager == null){
					manager = ((GameObject)Instantiate(Resources.Load("System/FacebookManager", typeof(GameObject)))).GetComponent<FacebookSocial>();
					manager.gameObject.name = "FacebookManager";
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

	public void Login(System.Action<bool, string> callback, string source){
		Facebook.instance.login((isLoggedIn) => callback(isLoggedIn, source));
	}

	public void Logout(System.Action<bool, string> callback){
		Facebook.instance.logout();
		callback(false, "Logout");
	}
}
