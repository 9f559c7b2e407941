using UnityEngine;

/// <summary>
/// The camera's target; cleared when the camera must stop following the hero.
/// </summary>
public static class CameraFollow {

	public static Transform		hero;
}
