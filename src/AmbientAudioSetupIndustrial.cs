using UnityEngine;

/// <summary>
/// Industrial ambient music: after a death its clips fade back to how the level started them.
/// </summary>
public class AmbientAudioSetupIndustrial : MonoBehaviour {

	bool[]						startFadeVolumeIn;

	void Start() {
		startFadeVolumeIn			= (bool[])GetComponent<AudioVolumes>().fadeVolumeIn.Clone();
	}

	public void SetupIndustrialMusic() {
		GetComponent<AudioVolumes>().fadeVolumeIn	= (bool[])startFadeVolumeIn.Clone();
	}
}
