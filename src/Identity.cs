/*
 * Caches common component references on wake and ties registration to the enable lifecycle for
 * subclasses. Awake fills each protected reference only if it is still null, so a subclass may
 * assign any of them beforehand. OnEnable calls RegisterThis, and both OnDisable and
 * OnApplicationQuit call UnregisterThis; subclasses override these empty hooks.
 */
using UnityEngine;

public class Identity : MonoBehaviour {
	
	protected GameObject MyGO;
	protected Transform MyTrans;
	protected UISprite MySprite;
	protected TweenColor MyTcolor;
	protected TweenPosition MyTpos;
	protected BoxCollider MyCol;
	protected UISprite uiSprite;
	
	public void Awake () {
	
		if (this.MyGO == null) {
			this.MyGO = this.gameObject;
		}
		
		if (this.MyTrans == null) {
			this.MyTrans = this.transform;
		}
		
		if (this.MySprite == null) {
			// GetComponentInChildren also checks this object itself, and uiSprite below comes from
			// the same search on the same object.
			this.MySprite = this.GetComponentInChildren<UISprite>();
		}

		if(this.MyTcolor == null) {
			this.MyTcolor = this.GetComponentInChildren<TweenColor>();
		}

		if (this.MyTpos == null) {
			this.MyTpos = this.GetComponentInChildren<TweenPosition>();
		}

		if (this.MyCol == null) {
			this.MyCol = this.GetComponentInChildren<BoxCollider>();
		}
		
		if(this.uiSprite == null) {
			this.uiSprite = this.MyGO.GetComponentInChildren<UISprite>();
		}

	}
	
	public virtual void OnEnable () {
		this.RegisterThis();
	}
	
	public virtual void OnApplicationQuit () {
		this.UnregisterThis();
	}
	
	public virtual void OnDisable () {
		this.UnregisterThis();
	}

	public virtual void OnDestroy () {

	}

	public virtual void RegisterThis () {

	}

	public virtual void UnregisterThis () {

	}
		
}
