using UnityEngine;

/// <summary>
/// The game's clip tables with a volume per clip or group; the level fills them.
/// </summary>
public static class AudioMixer {

	// 0-2 grab, 3-7 release, 8-13 long swing, 14-20 short swing; volumes: grab, release, swing
	public static AudioClip[]		staticRopeAudio;
	public static float[]			staticRopeVolumes;
	public static AudioClip[]		staticDeathChords;
	public static float[]			staticDeathChordsVolume;
	// index 0 is no clip
	public static AudioClip[]		staticHeroDeathAudio;
	public static float[]			staticHerodeathVolume;
	// 4 is the grab
	public static AudioClip[]		staticClimbingLadderAudio;
	public static float[]			staticClimbingLadderVolume;
	public static AudioClip[]		staticHeroJumpAudio;
	public static float[]			staticHeroJumpVolume;
	public static AudioClip[]		staticHeroGrabCliffAudio;
	public static float[]			staticHeroGrabCliffVolume;
}
