/*
 * Plays named music and sound clips through pooled AudioSource objects and keeps their volumes in
 * step with two stored levels. The Audio singleton holds a list of Soundtracks entries. PlayMusic
 * and PlaySound find entries by name and call Play, which takes a pooled object, sets it up and
 * subscribes to the updateVol event. OnMusicChange and OnSoundChange save a new level and raise
 * that event. RemoveTrack returns a source to the pool and unsubscribes it.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Soundtracks : System.IComparable<Soundtracks>{
	public string trackName;
	public AudioClip audioClip;
	public TrackType trackType;
	public List<AudioSource> audioSource = new List<AudioSource>();
	public bool isLoop, playOnAwake;
	public float pitch = 1;
	public int limit = 1;

	public void Play(){
		// A new source starts only while fewer than limit are held; at the cap the call does
		// nothing. With limit 1, a second PlayMusic for a playing track leaves it running instead
		// of restarting it. Stopped sources stay in the list and still count until RemoveTrack
		// drops them.
		if (this.audioSource.Count < this.limit) {
            this.audioSource.Add (Resource.Manager.RequestObject ("track", string.Empty, true).GetComponent<AudioSource>());
			this.audioSource[this.audioSource.Count-1].name = this.trackName;
			this.audioSource[this.audioSource.Count-1].transform.parent = Audio.Manager.transform;
			this.audioSource[this.audioSource.Count-1].clip = this.audioClip;
			this.audioSource[this.audioSource.Count-1].loop = this.isLoop;
			this.audioSource[this.audioSource.Count-1].playOnAwake = this.playOnAwake;
			// BGM takes the music level, while None and Effect share the sound level; any other
			// type leaves the source at the volume it already had.
			switch(this.trackType){
				case TrackType.BGM :
					this.audioSource[this.audioSource.Count-1].volume = Audio.Manager.musicVol;
					break;
				case TrackType.None :
				case TrackType.Effect :
                    this.audioSource[this.audioSource.Count-1].volume = Audio.Manager.soundVol;
					break;
			}
			this.audioSource[this.audioSource.Count-1].pitch = this.pitch;
			this.audioSource[this.audioSource.Count-1].Play ();
			// Lets a component on the pooled object react to the newly started clip; with
			// DontRequireReceiver, nothing fails if no component listens.
			this.audioSource[this.audioSource.Count-1].SendMessage ("CheckTrack", SendMessageOptions.DontRequireReceiver);
			// One subscription is added for each source started, and RemoveTrack removes one for
			// each source released, so the handler count follows the number of held sources.
			Audio.Manager.updateVol += this.UpdateVol;
		}
	}

	/// <summary>
	/// The level is picked by this entry's own trackType, not by the argument, so moving either
	/// slider rewrites every held source with the current level for its type.
	/// </summary>
	public void UpdateVol (TrackType tType){
		for(int i = 0; i < this.audioSource.Count ; i++){
			switch(this.trackType){
				case TrackType.BGM :
                    this.audioSource[i].volume = Audio.Manager.musicVol;
					break;
				case TrackType.None :
				case TrackType.Effect :
                    this.audioSource[i].volume = Audio.Manager.soundVol;
					break;
			}
		}
	}

	public void StopAll(){
		for(int i = 0; i < this.audioSource.Count ; i++){
			this.audioSource[i].Stop ();
		}
	}

	/// <summary>
	/// Sources this entry does not hold are ignored, so a repeated call for the same source neither
	/// unsubscribes again nor releases it twice. Without a Resource.Manager, the source is dropped
	/// from the list but not released.
	/// </summary>
	public void RemoveTrack (AudioSource aSource){
		if (this.audioSource.Contains (aSource)) {
			Audio.Manager.updateVol -= this.UpdateVol;
			aSource.name = "track";
			this.audioSource.Remove(aSource);
            if (Resource.Manager != null) {
                Resource.Manager.ReleaseObject(aSource.gameObject);
            }
		}
	}

	/// <summary>
	/// Orders entries by trackName using the string's culture-aware comparison; a null argument
	/// sorts before this entry. SortByName relies on it.
	/// </summary>
	public int CompareTo(Soundtracks sTrack) {
		if (sTrack == null) 
			return 1;

		return this.trackName.CompareTo (sTrack.trackName);
	}

}

public class Audio : MonoBehaviour {

	private static Audio manager;
	public AudioListener audioListener;
	public float musicVol, soundVol;
	public List<Soundtracks> Soundtracks = new List<Soundtracks>();
	public delegate void UpdateVol (TrackType tType);
	/// <summary>
	/// Raised with the type whose level changed; each held source adds one subscription of its
	/// entry's UpdateVol.
	/// </summary>
	public event UpdateVol updateVol;

	/// <summary>
	/// Resolves the single instance lazily: first the cached reference, then any active Audio in
	/// the scene, and finally a fresh copy of the System/AudioManager prefab from Resources.
	/// </summary>
	public static Audio Manager {
		get {
			if(manager == null) {
				manager = (Audio)FindObjectOfType(typeof(Audio));
				if(manager == null) {
					manager = ((GameObject)(Instantiate(Resources.Load ("System/AudioManager", typeof(GameObject))))).GetComponent<Audio>();
					manager.gameObject.name = "AudioManager";
				}
			}
			return manager;
		}
	}

	public void Awake () {
		
		// Keeps the manager and its volume levels alive across scene loads.
		DontDestroyOnLoad (this.gameObject);
		
		// The first instance to wake claims the static reference; a later one leaves it in place
		// but still loads volumes and persists.
		if(manager == null){
			manager = this;
		}

		this.audioListener = this.GetComponent<AudioListener>();
        this.musicVol = SecurePrefs.GetFloat ("MusicVol");
        this.soundVol = SecurePrefs.GetFloat ("SoundVol");
	}
	
	public void OnSoundChange (float val) {
		this.soundVol = val;
		SecurePrefs.SetFloat ("SoundVol", val);
		// Invoking an event that has no subscribers would throw a NullReferenceException, so it is
		// raised only when at least one source is subscribed.
		if (this.updateVol != null) {
			this.updateVol(TrackType.Effect);
		}
	}
	
	public void OnMusicChange (float val) {
		this.musicVol = val;
		SecurePrefs.SetFloat ("MusicVol", val);
		if (this.updateVol != null) {
			this.updateVol(TrackType.BGM);
		}
	}

	/// <summary>
	/// Stops every BGM entry whose name differs, then plays each entry of any type whose name
	/// matches. Stopped BGM sources are not released, so they keep counting toward their limit.
	/// </summary>
	public void PlayMusic(string musicName){
		for(int i = 0 ; i < this.Soundtracks.Count ; i++){
			if(this.Soundtracks[i].trackType == TrackType.BGM){
				if(musicName != this.Soundtracks[i].trackName){
					this.Soundtracks[i].StopAll();
				}
			}
			if(musicName == this.Soundtracks[i].trackName){
				this.Soundtracks[i].Play();
			}
		}
	}
	
	public void PlaySound(string soundName){
		for(int i = 0 ; i < this.Soundtracks.Count ; i++){
			if(soundName == this.Soundtracks[i].trackName){
				this.Soundtracks[i].Play();
			}
		}
	}

	public void StopAllEffects () {
		for(int i = 0 ; i < this.Soundtracks.Count ; i++){
			if(this.Soundtracks[i].trackType == TrackType.Effect){
				this.Soundtracks[i].StopAll();
			}
		}
	}
	
	/// <summary>
	/// Every entry with this name is asked to release the source, but only the entry that actually
	/// holds it acts.
	/// </summary>
	public void RemoveTrack(string trackName, AudioSource aSource){
		for(int i = 0 ; i < this.Soundtracks.Count ; i++){
			if(trackName == this.Soundtracks[i].trackName){
				this.Soundtracks[i].RemoveTrack(aSource);
			}
		}
	}

	//For editor use!
	[ContextMenu("SortByName")]
	public void SortByName(){
		Soundtracks.Sort();
	}
	
	[ContextMenu("AssignTrackName")]
	public void AssignTrackName(){
		for(int i = 0 ; i < this.Soundtracks.Count ; i++){
			// Only entries with an empty name and an assigned clip are filled in, so names set by
			// hand are kept.
			if(this.Soundtracks[i].trackName == string.Empty && this.Soundtracks[i].audioClip != null){
				this.Soundtracks[i].trackName = this.Soundtracks[i].audioClip.name;
			}
		}
	}
	
	[ContextMenu("RemoveLoop")]
	public void RemoveLoop(){
		// BGM entries are set to loop, and every other type is set not to loop.
		for(int i = 0 ; i < this.Soundtracks.Count ; i++){
			if(this.Soundtracks[i].trackType == TrackType.BGM){
				this.Soundtracks[i].isLoop = true;
			}
			else{
				this.Soundtracks[i].isLoop = false;
			}
		}
	}
	
	[ContextMenu("AssignLimit")]
	public void AssignLimit(){
		for(int i = 0 ; i < this.Soundtracks.Count ; i++){
			// Only Effect entries are capped at three concurrent sources; other types keep their
			// current limit.
			if(this.Soundtracks[i].trackType == TrackType.Effect){
				this.Soundtracks[i].limit = 3;
			}
		}
	}

}
