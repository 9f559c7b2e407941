using UnityEngine;

/// <summary>
/// The base music: two sources take turns, so changing the clip crossfades; volumeFactor scales
/// the music and fades when Menu turns it up or down.
/// </summary>
public class Audio : MonoBehaviour {

	public AudioClip[]			audioClips;
	public float[]				volumes;
	public float				volumeFactor		= 1.0f;
	AudioSource[]				sources;
	float[]						clipVolumes			= new float[2];
	float[]						mix					= new float[2];
	int							playing;
	float						crossFadeTime;
	float						targetFactor		= 1.0f;
	float						factorFadeTime;

	void Awake() {
		sources						= new AudioSource[] { gameObject.AddComponent<AudioSource>(), gameObject.AddComponent<AudioSource>() };
	}

	void Update() {
		mix[playing]				= Fade(mix[playing], 1.0f, crossFadeTime);
		mix[1 - playing]			= Fade(mix[1 - playing], 0.0f, crossFadeTime);
		volumeFactor				= Fade(volumeFactor, targetFactor, factorFadeTime);
		for (int i = 0; i < sources.Length; i++) {
			sources[i].volume		= clipVolumes[i] * mix[i] * volumeFactor;
		}
	}

	public void CrossFadeMusicClips(int clipIndex, float time) {
		playing						= 1 - playing;
		clipVolumes[playing]		= volumes[clipIndex];
		crossFadeTime				= time;
		myClasses.Sound.ReplaceClipAndPlayAudio(sources[playing], audioClips[clipIndex], 0.0f, true, 0.0f, true);
	}

	public void FadeVolume(float factor, float time) {
		targetFactor				= factor;
		factorFadeTime				= time;
	}

	// moves value toward target at a rate that covers 0 to 1 in time seconds
	static float Fade(float value, float target, float time) {
		if (time <= 0.0f) {
			return target;
		}
		float step					= Time.deltaTime / time;
		return Mathf.Clamp(target, value - step, value + step);
	}
}
