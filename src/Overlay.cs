using UnityEngine;

/// <summary>
/// The full-screen paper overlay.
/// </summary>
public class Overlay : MonoBehaviour {

	public SpriteRenderer		effectSpriteRenderer;
	// [0] normal, [1] gas start, [2] gas full
	public Color[]				predefinedColors;
	// another script owns the overlay color
	public bool					outsideScriptIsChangingColor;
}
