/// <summary>
/// CheckTrack polls this object's AudioSource once per frame. When the source has stopped and the
/// app is not paused, it asks Audio.Manager to remove the track, keyed by this object's name, and
/// clears the field, which ends the loop. The pause check keeps audio held by a pause from being
/// treated as finished.
/// </summary>
public class TrackListener : UnityEngine.MonoBehaviour {
	
	private UnityEngine.AudioSource audioSource;
	
	public System.Collections.IEnumerator CheckTrack()
	{
		audioSource = this.GetComponent<UnityEngine.AudioSource>();
		while(audioSource != null)
		{
			if(!audioSource.isPlaying && !Game.Manager.appIsPaused)
			{
				Audio.Manager.RemoveTrack(this.gameObject.name, audioSource);
				audioSource = null;
			}
			yield return null;
		}
	}
}
