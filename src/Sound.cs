using UnityEngine;

namespace myClasses {

	public static class Sound {

		/// <summary>
		/// Puts clip, volume and loop on the source and, when play is set, plays it from startTime
		/// seconds into the clip.
		/// </summary>
		public static void ReplaceClipAndPlayAudio(AudioSource source, AudioClip clip, float volume, bool loop, float startTime, bool play) {
			source.clip					= clip;
			source.volume				= volume;
			source.loop					= loop;
			if (play) {
				source.Play();
				source.time				= startTime;
			}
		}
	}
}
