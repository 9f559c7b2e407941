using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Receives the hero's animation events; it sits on hero_sprites.
/// </summary>
public class HeroEvents : MonoBehaviour {

	public AudioSource			landingAudioSource;
	public AudioClip			landingClip;
	public float				landingVolume		= 1.0f;
	// throw progress 0 to 1, animated by the throw clip
	public float				throwLerpIndex;

	public void PlayLandingSound() {
		myClasses.Sound.ReplaceClipAndPlayAudio(landingAudioSource, landingClip, landingVolume, false, 0.0f, true);
	}

	/// <summary>
	/// The respawn: the scene is loaded again and its new hero sees HeroController.heroDied still set.
	/// </summary>
	public void HeroDied() {
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}
}
