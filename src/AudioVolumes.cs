using UnityEngine;

/// <summary>
/// The ambient music's clips, one source each (0 golden light, 1 sting, 2 fight, 3 clean bubble):
/// each fades toward its full volume or silence, and with destroyOnCero the object goes once all
/// are silent.
/// </summary>
public class AudioVolumes : MonoBehaviour {

	public AudioSource[]		audioSources;
	public float[]				fullVolumes;
	public bool[]				fadeVolumeIn;
	public float				fadeInTimeInSeconds		= 1.0f;
	public float[]				fadeOutTimeInSeconds;
	public bool					destroyOnCero;

	void Update() {
		bool silent						= true;
		for (int i = 0; i < audioSources.Length; i++) {
			float fadeTime				= fadeVolumeIn[i] ? fadeInTimeInSeconds : fadeOutTimeInSeconds[i];
			float step					= fullVolumes[i] * Time.deltaTime / fadeTime;
			float volume				= audioSources[i].volume + (fadeVolumeIn[i] ? step : -step);
			audioSources[i].volume		= Mathf.Clamp(volume, 0.0f, fullVolumes[i]);
			silent						= silent && audioSources[i].volume == 0.0f;
		}
		if (destroyOnCero && silent) {
			Destroy(gameObject);
		}
	}
}
