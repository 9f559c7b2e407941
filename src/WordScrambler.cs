using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The word scrambler takes a horizontal word in the hero's reach; its letters are reordered in
/// scrambledWord (the scrambler's user interface writes it) and passing hands the new order back
/// to the word. The tutorial steps through its phases on a seven letter word. Camera, buttons,
/// hints and rumble are kept as state.
/// </summary>
public static class WordScrambler {

	public enum TutorialPhase {
		start,
		explainScramble,
		explainPass,
		tutorialDone,
		wordSolved
	}

	public static bool				scramble;
	public static bool				mScramblerActive;
	public static bool				passScramble;
	public static bool				passingScramble;
	public static float				wordReach				= 1.5f;
	static bool						conditionsMet;
	public static int				wordIndex				= -1;
	public static string			originalWord			= string.Empty;
	public static string			scrambledWord			= string.Empty;

	//tutorial
	public static TutorialPhase		tutorialPhase;
	public static int				shownTutorialPhase		= -1;
	public static string			tutorialSolution		= string.Empty;
	public static bool				checkingTutorialWord;
	public static bool				tutorialRegionHighlighted;

	//user interface
	public static bool				lerpCameraForTutorial;
	public static bool				scrambleCameraEnabled;
	public static bool				assetAnimatorActive;
	public static bool				instructionButtonsEnabled;
	public static bool				buttonXTutorialShown;
	public static Vector3			buttonXMasterPosition;
	public static bool				hintSystemEnabled		= true;
	public static int				gamePadRumbles;
	public static AudioClip			cancelScrambleClip;
	public static AudioClip			scrambleTutorialClip;

	/// <summary>
	/// Looks for a word with a letter within wordReach of the hero's body; a test only reports it,
	/// otherwise the word is taken for the scramble.
	/// </summary>
	public static bool CheckIfScramblerIsPossible(Transform hero, float heroHalfWidth, float heroHalfHeight, bool onlyTest) {
		Vector3 heroCenter					= hero.position + new Vector3(0.0f, heroHalfHeight, 0.0f);
		int wordInReach						= -1;
		for (int i = 0; i < WordCraft.horizontalWordsLetters.Count && wordInReach == -1; i++) {
			foreach (Letter letter in WordCraft.horizontalWordsLetters[i]) {
				Vector3 position			= letter.masterTransform.position;
				if (Mathf.Abs(position.x - heroCenter.x) < heroHalfWidth + wordReach &&
				    Mathf.Abs(position.y - heroCenter.y) < heroHalfHeight + wordReach) {
					wordInReach				= i;
					break;
				}
			}
		}
		conditionsMet						= wordInReach != -1;
		if (!onlyTest) {
			wordIndex						= wordInReach;
		}
		return conditionsMet;
	}

	public static bool ScramblerConditionsMet() {
		return conditionsMet;
	}

	public static void InitializeScramble(bool showInstructions) {
		originalWord						= string.Empty;
		if (wordIndex != -1) {
			foreach (Letter letter in WordCraft.horizontalWordsLetters[wordIndex]) {
				originalWord				+= letter.thisLetter;
			}
		}
		scrambledWord						= originalWord;
		passScramble						= false;
		passingScramble						= false;
		EnableAllInstructionButtons(showInstructions);
	}

	/// <summary>
	/// Opens or closes the scrambler; closing with passWsLetters puts the letters in the scrambled
	/// order, and closing gives the letters back to WordCraft.
	/// </summary>
	public static void SetupScramble(bool condition, bool passWsLetters) {
		if (!condition) {
			if (passWsLetters && wordIndex != -1) {
				passScramble				= true;
				PassLetters();
				passingScramble				= false;
			}
			WordCraft.usingScrambler		= false;
		}
		scramble							= condition;
		mScramblerActive					= condition;
		EnableScrambleCamera(condition);
	}

	/// <summary>
	/// Each letter moves to the place of the letter that stood at its new index.
	/// </summary>
	static void PassLetters() {
		List<Letter> word					= WordCraft.horizontalWordsLetters[wordIndex];
		List<Letter> unplaced				= new List<Letter>(word);
		List<Letter> passed					= new List<Letter>();
		foreach (char character in scrambledWord) {
			Letter letter					= unplaced.Find(l => l.thisLetter == character.ToString());
			unplaced.Remove(letter);
			passed.Add(letter);
		}
		Vector3[] places					= new Vector3[word.Count];
		for (int i = 0; i < word.Count; i++) {
			places[i]						= word[i].masterTransform.position;
		}
		for (int i = 0; i < passed.Count; i++) {
			passed[i].masterTransform.position	= places[i];
		}
		WordCraft.horizontalWordsLetters[wordIndex]	= passed;
	}

	/// <summary>
	/// Switches the scrambler's animator to the scrambler state after delay; the pass ends passTime
	/// later.
	/// </summary>
	public static IEnumerator ActivateAssetAnimatorIn(float delay, float passTime) {
		yield return new WaitForSeconds(delay);
		assetAnimatorActive					= scramble;
		yield return new WaitForSeconds(passTime);
		passScramble						= false;
	}

	public static bool ScramblerContentNotChanged() {
		return scrambledWord == originalWord;
	}

	public static bool TutorialWordScrambled() {
		return scrambledWord == tutorialSolution;
	}

	public static void MakeWcLettersKinematic(int index) {
		foreach (Letter letter in WordCraft.horizontalWordsLetters[index]) {
			Rigidbody2D body				= letter.masterTransform.GetComponent<Rigidbody2D>();
			if (body) {
				body.velocity				= Vector2.zero;
				body.isKinematic			= true;
			}
		}
	}

	//tutorial
	public static void TutorialPhaseAsSTart() {
		tutorialPhase						= TutorialPhase.start;
	}

	public static bool TutorialPhaseIsSTart() {
		return tutorialPhase == TutorialPhase.start;
	}

	public static bool TutorialPhaseIsTutorialDone() {
		return tutorialPhase >= TutorialPhase.tutorialDone;
	}

	public static void GoThroughScramblerTutorial(int phase) {
		shownTutorialPhase					= phase;
		tutorialRegionHighlighted			= false;
	}

	public static void HighLightTutorialRegion() {
		tutorialRegionHighlighted			= true;
	}

	//user interface
	public static void EnableScrambleCamera(bool condition) {
		scrambleCameraEnabled				= condition;
	}

	public static void EnableAllInstructionButtons(bool condition) {
		instructionButtonsEnabled			= condition;
	}

	public static void ShowButtonXTutorial(bool condition) {
		buttonXTutorialShown				= condition;
	}

	public static void ResetButtonXMaster() {
		ShowButtonXTutorial(false);
	}

	public static void PutButtonXMasterAtCameraPosition() {
		buttonXMasterPosition				= Camera.main.transform.position;
	}

	public static void DisableHintSystem() {
		hintSystemEnabled					= false;
	}

	// stands in for the gamepad's vibration motor: counts the rumbles
	public static void RumbleGamePad() {
		gamePadRumbles++;
	}

	public static void PlayCancelScrambleSound() {
		myClasses.Sound.ReplaceClipAndPlayAudio(World.audioSources[0], cancelScrambleClip, 1.0f, false, 0.0f, true);
	}

	public static void PlayScrambleTutorialSound() {
		myClasses.Sound.ReplaceClipAndPlayAudio(World.audioSources[0], scrambleTutorialClip, 1.0f, false, 0.0f, true);
	}
}
