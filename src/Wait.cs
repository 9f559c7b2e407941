using UnityEngine;
using System.Collections;

namespace myClasses {

	public static class Wait {

		/// <summary>
		/// Waits delay seconds, then calls methodName on target by message, so private methods are
		/// reached too.
		/// </summary>
		public static IEnumerator CallMethod(float delay, string methodName, GameObject target) {
			yield return new WaitForSeconds(delay);
			if (target) {
				target.SendMessage(methodName);
			}
		}
	}
}
