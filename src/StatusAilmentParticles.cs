using UnityEngine;

public class StatusAilmentParticles : Identity {
	public MonsterBase baseParent;
	public StatusAilment statusAilment;
	private ParticleSystem particleSystem;
	public ParticleSystem ps;
	
	public void Awake(){
		base.Awake();
		particleSystem = GetComponent<ParticleSystem>();
		particleSystem.Stop(true);
		// The parent must carry a MonsterBase, or RegisterThis in OnEnable will fail.
		baseParent = MyTrans.parent.GetComponent<MonsterBase>();
		if(ps == null){
			ps = GetComponentInChildren<ParticleSystem>();
		}
	}
	
	/// <summary>
	/// Every enable registers again and starts with the particles stopped until a status event
	/// plays them.
	/// </summary>
	public override void OnEnable (){
		RegisterThis();
		Stop();
	}
	
	public override void OnDisable (){
		UnregisterThis();
	}
	
	public override void RegisterThis (){
		baseParent.statusEffectParticles += statusEffectParticles;
	}
	
	public override void UnregisterThis (){
		baseParent.statusEffectParticles -= statusEffectParticles;
	}
	
	/// <summary>
	/// Reacts only to its own StatusAilment; true plays and false stops.
	/// </summary>
	public void statusEffectParticles(StatusAilment sa, bool boo){
		if(sa == statusAilment){
			if (boo){
				Play();
			}else{
				Stop();
			}
		}
	}
	
	public void Play(){
		if(ps != null){
			ps.gameObject.SetActive(true);
		}
		particleSystem.Play(true);
	}
	
	public void Stop(){
		
		particleSystem.Stop(true);
	}
	
	/// <summary>
	/// Hides the child particle object while true is passed, and shows it again otherwise.
	/// </summary>
	public void relayBattle(bool boo){
		if(ps != null && boo){
			ps.gameObject.SetActive(false);
		}else if(ps != null){
			ps.gameObject.SetActive(true);
		}
	}
}
