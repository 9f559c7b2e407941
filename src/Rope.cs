using UnityEngine;

public class Rope : MonoBehaviour {

	// top [0] to bottom; the bottom joint has a Rigidbody2D
	public Transform[]				ropeJoints;
	public float					ropeLength;
	public string					ropeID;
	// a letter hanging on the rope, or none
	public LetterRopeConnection		ropeLetter;

	// where the hero hangs: the bottom joint
	public Vector3 ropeEndPosition {
		get {
			return ropeJoints[ropeJoints.Length - 1].position;
		}
	}

	// Stands for the rope's hinge chain: after the physics step the bottom joint is held at
	// ropeLength from the top, losing its speed along the rope (a pendulum), and the joints
	// between are laid on that line, turned to the rope's angle.
	void Update() {
		Vector3 top						= ropeJoints[0].position;
		Rigidbody2D end					= ropeJoints[ropeJoints.Length - 1].GetComponent<Rigidbody2D>();
		Vector2 along					= ((Vector2)(end.transform.position - top)).normalized;
		end.velocity					-= along * Vector2.Dot(end.velocity, along);
		float angle						= Quaternion.LookRotation(Vector3.forward, -along).eulerAngles.z;
		for (int i = 1; i < ropeJoints.Length; i++) {
			ropeJoints[i].position			= top + (Vector3)(along * ropeLength * i / (ropeJoints.Length - 1));
			ropeJoints[i].localEulerAngles	= new Vector3(0.0f, 0.0f, angle);
		}
	}
}
