/// <summary>
/// Plays a selection marker's tween forwards or backwards after giving the marker its parent's
/// layer and unit scale. Backwards play ends by releasing the object to Resource.Manager, and
/// forwards play ends in the empty StartParticleEffects.
/// </summary>
public class CanBeSelectedEffect : UnityEngine.MonoBehaviour
{
	public UITweener uiTweener;
	public UnityEngine.GameObject g;
	
	public void Play(bool boo, UnityEngine.GameObject go)
	{
		g = go;	
		CombatSetup.Manager.SetLayerRecursively(this.gameObject, this.transform.parent.gameObject.layer);
		this.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
		if(!boo)
		{
			uiTweener.callWhenFinished = "RemoveThisObject";
		}
		else
			uiTweener.callWhenFinished = "StartParticleEffects";
		
		
		uiTweener.Play(boo);
	}
	
	public void StartParticleEffects()
	{
		
	}
	
	public void RemoveThisObject()
	{
		Resource.Manager.ReleaseObject(this.gameObject);
	}
}
