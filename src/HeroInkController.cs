using UnityEngine;

/// <summary>
/// An ink sprite of the hero, shown once the hero is complete.
/// </summary>
public class HeroInkController : MonoBehaviour {

	public void SetSpriteRendererActive(bool condition) {
		GetComponent<SpriteRenderer>().enabled	= condition;
	}
}
