using UnityEngine;

/// <summary>
/// State of the pause menu and the player's progress and options; the level sets chapter,
/// segment and options.
/// </summary>
public static class Menu {

	public static bool				menuActive;
	public static bool				menuWasActive;
	public static bool				menuNotAllowed;

	//progress
	public static int				chapterNumber;
	public static int				segmentNumber;
	public static int				scrambleTutChapter;
	public static int				scrambleTutSegment;
	public static bool				wordScramblerTutButtonTextShownDone;

	//options
	public static float				brightness			= 1.0f;
	public static bool				worldScramblerIcon	= true;

	//music
	public static bool				musicVolumeUp		= true;
	public static float				musicDownVolume		= 0.3f;
	static AudioSource				specialMusic;

	public static bool ScrambleTutSegmentReached() {
		return chapterNumber > scrambleTutChapter ||
		       chapterNumber == scrambleTutChapter && segmentNumber >= scrambleTutSegment;
	}

	public static bool InScrambleTutSegment() {
		return chapterNumber == scrambleTutChapter && segmentNumber == scrambleTutSegment;
	}

	public static bool IsWorldScramblerIcon() {
		return worldScramblerIcon;
	}

	/// <summary>
	/// Fades the base music to full volume, or down to musicDownVolume, over time seconds.
	/// </summary>
	public static void MusicVolumeUp(bool up, float time) {
		musicVolumeUp				= up;
		BaseMusic().FadeVolume(up ? 1.0f : musicDownVolume, time);
	}

	public static void PlayMusicDeaf() {
		musicVolumeUp				= false;
		BaseMusic().FadeVolume(0.0f, 0.0f);
	}

	public static void LoadSpecialMusicAudio(AudioClip clip, float volume, bool loop) {
		if (!specialMusic) {
			specialMusic			= new GameObject("special_music").AddComponent<AudioSource>();
		}
		myClasses.Sound.ReplaceClipAndPlayAudio(specialMusic, clip, volume, loop, 0.0f, false);
	}

	public static void PlaySpecialMusic() {
		specialMusic.Play();
	}

	static Audio BaseMusic() {
		return GameObject.FindGameObjectWithTag("base_music").GetComponent<Audio>();
	}
}
