using UnityEngine;

/// <summary>
/// The game's input names over Unity's Input, for keyboard and gamepad alike. Buttons: "Action",
/// "Jump", "Lift", "Throw", "LayDown", "Scramble", "PassScramble", "Cancel", "GamePadLift".
/// </summary>
public static class MyInput {

	public static string		horizontalAxe				= "Horizontal";
	public static string		verticalAxe					= "Vertical";
	// a horizontal press already read; cleared when the axis returns to rest
	public static bool			horizontalInputDownAlready;
	static bool					keyboardInUse				= true;
	const float					axisRest					= 0.2f;

	/// <summary>
	/// A held gamepad button switches to the gamepad, any other key press back to the keyboard.
	/// </summary>
	public static bool IsKeyboardInUse() {
		for (KeyCode key = KeyCode.JoystickButton0; key <= KeyCode.JoystickButton9; key++) {
			if (Input.GetKey(key)) {
				keyboardInUse				= false;
				return keyboardInUse;
			}
		}
		if (Input.anyKeyDown) {
			keyboardInUse					= true;
		}
		return keyboardInUse;
	}

	// keys give full speed, a stick its deflection
	public static bool HorizontalKey() {
		return IsKeyboardInUse();
	}

	public static bool HorizontalInput() {
		return Input.GetAxisRaw(horizontalAxe) != 0.0f;
	}

	public static bool HorizontalKeyPressed(string direction) {
		return Input.GetAxisRaw(horizontalAxe) * Side(direction) > 0.0f;
	}

	/// <summary>
	/// True once per press: when the axis first passes threshold toward direction.
	/// </summary>
	public static bool HorizontalAxeDown(string direction, float threshold) {
		float axis							= Input.GetAxisRaw(horizontalAxe);
		if (Mathf.Abs(axis) < axisRest) {
			horizontalInputDownAlready		= false;
			return false;
		}
		if (horizontalInputDownAlready || axis * Side(direction) < threshold) {
			return false;
		}
		horizontalInputDownAlready			= true;
		return true;
	}

	public static bool DiferentialRightKeyDown() {
		return HorizontalAxeDown("right", axisRest);
	}

	public static bool DiferentialLeftKeyDown() {
		return HorizontalAxeDown("left", axisRest);
	}

	public static bool ActionKeyDown() {
		return Input.GetButtonDown("Action");
	}

	public static bool ActionKeyUp() {
		return Input.GetButtonUp("Action");
	}

	public static bool ActionKeyPressed() {
		return Input.GetButton("Action");
	}

	public static bool JumpKeyDown() {
		return Input.GetButtonDown("Jump");
	}

	public static bool JumpKeyPressed() {
		return Input.GetButton("Jump");
	}

	public static bool LiftKeyPressed() {
		return Input.GetButton("Lift");
	}

	public static bool GamePadLiftKeyDown() {
		return Input.GetButtonDown("GamePadLift");
	}

	public static bool ThrowKeyDown() {
		return Input.GetButtonDown("Throw");
	}

	public static bool LayDownKeyPressed() {
		return Input.GetButton("LayDown");
	}

	public static bool ScrambleActivationDown() {
		return Input.GetButtonDown("Scramble");
	}

	public static bool ScrambleDeactivationDown() {
		return Input.GetButtonDown("Cancel");
	}

	public static bool PassScrambleKeyDown() {
		return Input.GetButtonDown("PassScramble");
	}

	static float Side(string direction) {
		return direction == "left" ? -1.0f : 1.0f;
	}
}
