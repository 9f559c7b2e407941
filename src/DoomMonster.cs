using UnityEngine;

/// <summary>
/// A falling monster: it kills only while falling and can be frozen once it lands.
/// </summary>
public class DoomMonster : MonoBehaviour {

	public bool					doomIsFalling;
	public bool					makeKinematicWhenGrounded;

	void OnCollisionEnter2D(Collision2D collision) {
		doomIsFalling				= false;
		if (makeKinematicWhenGrounded) {
			Rigidbody2D body		= GetComponent<Rigidbody2D>();
			body.velocity			= Vector2.zero;
			body.isKinematic		= true;
		}
	}
}
