using UnityEngine;

/// <summary>
/// A letter's link to a rope: the letter can hang on the rope, and once loosened its rope
/// triggers let it catch ropes.
/// </summary>
public class LetterRopeConnection : MonoBehaviour {

	public bool					hangingLetter;
	public Collider2D[]			ropeTriggers		= new Collider2D[0];

	public void ActivateRopeTriggers(bool condition) {
		foreach (Collider2D ropeTrigger in ropeTriggers) {
			ropeTrigger.enabled		= condition;
		}
	}

	/// <summary>
	/// The letter leaves the rope and falls freely.
	/// </summary>
	public void DetachFromRope(Rope rope) {
		hangingLetter				= false;
		if (rope.ropeLetter == this) {
			rope.ropeLetter			= null;
		}
		transform.parent			= null;
		Rigidbody2D body			= GetComponent<Rigidbody2D>();
		if (body) {
			body.isKinematic		= false;
		}
	}
}
