/// <summary>
/// Runs a selection marker around a combatant. PlayerSelected(true) plays the tween forward and
/// names StartParticleEffects as the method to run at the end. PlayerSelected(false) clears and
/// stops the particles, plays the tween back, and names RemoveThisObject, which returns the object
/// to the resource manager.
/// </summary>
public class SelectedEngkantoEffect : UnityEngine.MonoBehaviour 
{
	public UITweener uiTweener;
	public UISprite sprite;
	
	public UnityEngine.Animation animation;
	public UnityEngine.ParticleSystem particleSystem;
	public void OnEnabled()
	{
		uiTweener.Play(false);
	}
	public void PlayerSelected(bool boo, int depth)
	{
		// The marker takes its parent's layer, so it draws with the object it marks.
		CombatSetup.Manager.SetLayerRecursively(this.gameObject, this.transform.parent.gameObject.layer);
		this.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
		// A negative speed runs the rotate clip backwards, slowly.
		animation["rotate"].speed = -0.1f;
		// The sprite sits one depth below the given depth.
		sprite.depth = depth - 1;
		if(!boo)
		{
			particleSystem.Clear();
			particleSystem.Stop();
			uiTweener.callWhenFinished = "RemoveThisObject";
		}
		else
			uiTweener.callWhenFinished = "StartParticleEffects";
		
		
		uiTweener.Play(boo);
	}
	
	public void StartParticleEffects()
	{
		particleSystem.Play(true);
	}
	
	public void RemoveThisObject()
	{
		
		Resource.Manager.ReleaseObject(this.gameObject);
	}
	
}
