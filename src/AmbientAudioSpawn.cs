using UnityEngine;

/// <summary>
/// Makes the next ambient music object: the same clips on a new object that takes over the
/// ambient_audio tag, all faded out, while this one fades away.
/// </summary>
public class AmbientAudioSpawn : MonoBehaviour {

	public void SpawnNewAmbientMusicPrefab() {
		AudioVolumes volumes					= GetComponent<AudioVolumes>();
		GameObject next							= new GameObject(name);
		next.tag								= gameObject.tag;
		gameObject.tag							= "Untagged";
		AudioVolumes nextVolumes				= next.AddComponent<AudioVolumes>();
		nextVolumes.audioSources				= new AudioSource[volumes.audioSources.Length];
		for (int i = 0; i < volumes.audioSources.Length; i++) {
			nextVolumes.audioSources[i]			= next.AddComponent<AudioSource>();
			myClasses.Sound.ReplaceClipAndPlayAudio(nextVolumes.audioSources[i], volumes.audioSources[i].clip, 0.0f, true, 0.0f, true);
		}
		nextVolumes.fullVolumes					= volumes.fullVolumes;
		nextVolumes.fadeVolumeIn				= new bool[volumes.fadeVolumeIn.Length];
		nextVolumes.fadeInTimeInSeconds			= volumes.fadeInTimeInSeconds;
		nextVolumes.fadeOutTimeInSeconds		= (float[])volumes.fadeOutTimeInSeconds.Clone();
		next.AddComponent<AmbientAudioSpawn>();
	}
}
