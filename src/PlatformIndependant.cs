namespace myClasses {

	public static class PlatformIndependant {

		/// <summary>
		/// True in a build for a Nintendo console (Unity's platform defines).
		/// </summary>
		public static bool RunsOnNintendoPlatform() {
#if UNITY_WIIU || UNITY_SWITCH
			return true;
#else
			return false;
#endif
		}
	}
}
