using UnityEngine;

namespace myClasses {

	/// <summary>
	/// Raycast helpers: the second point is a target the ray points at, not a direction.
	/// </summary>
	public static class Rays {

		public static RaycastHit2D CastRay(Vector3 origin, Vector3 target, float distance, LayerMask layerMask, bool drawRay) {
			Vector2 direction			= ((Vector2)(target - origin)).normalized;
			if (drawRay) {
				Debug.DrawLine(origin, (Vector2)origin + direction * distance);
			}
			return Physics2D.Raycast(origin, direction, distance, layerMask);
		}

		public static Transform RayHit(Vector3 origin, Vector3 target, float distance, LayerMask layerMask, bool drawRay) {
			return CastRay(origin, target, distance, layerMask, drawRay).transform;
		}

		/// <summary>
		/// The point hit, or the end of the ray when nothing is hit.
		/// </summary>
		public static Vector2 RayHitPoint(Vector2 origin, Vector3 target, float distance, LayerMask layerMask, bool drawRay) {
			RaycastHit2D hit			= CastRay(origin, target, distance, layerMask, drawRay);
			if (hit) {
				return hit.point;
			}
			return origin + ((Vector2)target - origin).normalized * distance;
		}

		/// <summary>
		/// Three rays down through the ground check (at its x and one half width to each side), from
		/// groundRadius above it to groundRadius below; the first hit gives the ground's tag and transform.
		/// </summary>
		public static bool GroundCheck(Vector3 checkPosition, float halfWidth, float groundRadius, LayerMask layerMask, out string groundTag, out Transform groundTransform) {
			groundTag					= string.Empty;
			groundTransform				= null;
			float[] offsets				= { 0.0f, -halfWidth, halfWidth };
			foreach (float offset in offsets) {
				Vector2 origin			= new Vector2(checkPosition.x + offset, checkPosition.y + groundRadius);
				RaycastHit2D hit		= Physics2D.Raycast(origin, -Vector2.up, groundRadius * 2, layerMask);
				if (hit) {
					groundTag			= hit.transform.tag;
					groundTransform		= hit.transform;
					return true;
				}
			}
			return false;
		}
	}
}
