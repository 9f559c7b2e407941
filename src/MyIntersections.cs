using UnityEngine;

namespace MyObjectManager {

	public static class MyIntersections {

		/// <summary>
		/// Overlap of two bounds in x and y only; z is ignored.
		/// </summary>
		public static bool ZindependentIntersection(Bounds a, Bounds b) {
			return a.min.x <= b.max.x && a.max.x >= b.min.x &&
			       a.min.y <= b.max.y && a.max.y >= b.min.y;
		}
	}
}
