/*
 * Walks the hero up to the word "settler" and checks the word scrambler around it: starting a
 * scramble freezes and blurs the scene and locks the menu, and passing a rearranged word reorders
 * the letters in place. Rearranging is simulated by writing WordScrambler.scrambledWord between
 * frames. Word reads the first horizontal word from WordCraft, so every check of the result
 * compares a plain string. Much of the state is static, so a test resets what it changes before it
 * ends.
 */
using UnityEngine;
using Xunit;

public class ScramblerTests {

	static bool PromptOn() {
		return Level.hero.buttonXAnimator.GetBool("on");
	}

	static bool Blurred() {
		return GameObject.Find("main_camera").GetComponent<MainCamera>().blurred;
	}

	static string Word() {
		// Joins thisLetter for each letter of the first horizontal word, in its current order.
		string word = "";
		foreach (Letter letter in WordCraft.horizontalWordsLetters[0]) {
			word += letter.thisLetter;
		}
		return word;
	}

	// Past the spikes, assembled, then walked up to the word "settler" (its first letter at x 96..97).
	static void AtTheWord(bool tutorialTextShown) {
		Level.Load();
		// When false, reaching the word starts the tutorial rather than showing the prompt.
		Menu.wordScramblerTutButtonTextShownDone	= tutorialTextShown;
		Level.hero.transform.position				= new Vector3(94.5f, 0.0f, 0.0f);
		Level.Run(20);
		Level.Run(20, "Horizontal=1");
		Level.Run(2);
	}

	[Fact]
	public void ScrambleAtAWordPassesTheRearrangedWordOrCancels() {
		AtTheWord(true);
		Assert.True(PromptOn());
		// The counter is static, so it is read first and must rise by exactly one.
		int uses = TypomanAchievement.worldScramblerUses;
		Level.Run(1, "Scramble");
		Assert.True(HeroController.heroIsScrambling);
		Assert.True(Level.hero.thisRigidBody.isKinematic);
		float x = Level.hero.transform.position.x;
		Assert.True(Blurred());
		Assert.True(Menu.menuNotAllowed);
		Assert.True(WordCraft.usingScrambler);
		Assert.False(PromptOn());
		Assert.Equal(uses + 1, TypomanAchievement.worldScramblerUses);
		Level.Run(10, "Horizontal=-1");
		// A kinematic hero ignores input while scrambling, so x is unchanged to the bit.
		Assert.Equal(x, Level.hero.transform.position.x);

		// passing the word unchanged cancels
		Level.Run(1, "PassScramble");
		Assert.False(HeroController.heroIsScrambling);
		Assert.False(WordScrambler.passScramble);
		Assert.Equal("settler", Word());

		// rearranged, the word is passed on: its letters take the new order's places
		Level.Run(5);
		Level.Run(1, "Scramble");
		// Written between frames, as if the player had rearranged the letters.
		WordScrambler.scrambledWord					= "letters";
		Level.Run(1, "PassScramble");
		Assert.False(HeroController.heroIsScrambling);
		Assert.True(WordScrambler.passScramble);
		Assert.False(WordCraft.usingScrambler);
		Assert.Equal("letters", Word());
		// The new first letter takes the first slot, whose centre is 96.5.
		Assert.Equal(96.5f, WordCraft.horizontalWordsLetters[0][0].masterTransform.position.x, 3);

		// Cancel gives time back at scale 1 and takes the blur away
		Level.Run(5);
		Level.Run(1, "Scramble");
		// Any scale left from the scramble must be put back to 1 by Cancel.
		Time.timeScale								= 0.5f;
		Level.Run(1, "Cancel");
		Assert.False(HeroController.heroIsScrambling);
		Assert.Equal(1.0f, Time.timeScale);
		Assert.False(Blurred());
		Assert.False(Menu.menuNotAllowed);
		// Cancel keeps the last passed word; it does not restore "settler".
		Assert.Equal("letters", Word());
	}

	[Theory]
	[InlineData("icon off")]
	[InlineData("letter carried")]
	[InlineData("dead")]
	public void NoScramblePromptWhen(string condition) {
		Level.Load();
		Level.hero.transform.position				= new Vector3(95.2f, 0.0f, 0.0f);
		if (condition == "icon off") {
			Menu.worldScramblerIcon					= false;
		} else if (condition == "letter carried") {
			Level.hero.liftedLetter					= Level.letter;
		} else {
			// The dead case is entered with the "P" input.
			Level.Run(1, "P");
		}
		Level.Run(20);
		Assert.False(PromptOn());
		Level.Run(1, "Scramble");
		// Hiding the icon hides the prompt but still lets a scramble start; a carried letter or
		// death blocks it.
		Assert.Equal(condition == "icon off", HeroController.heroIsScrambling);
		// These are static, so the icon is restored and any running scramble is cancelled before
		// the next test.
		Menu.worldScramblerIcon						= true;
		Level.Run(1, "Cancel");
	}

	[Fact]
	public void DeactivateScramblerCancelsARunningScrambleAndKeepsItOff() {
		AtTheWord(true);
		Level.Run(1, "Scramble");
		Level.hero.DeactivateScrambler();
		Assert.False(HeroController.heroIsScrambling);
		Assert.False(Blurred());
		Level.Run(5);
		// Five frames later, a fresh Scramble is still refused.
		Level.Run(1, "Scramble");
		Assert.False(HeroController.heroIsScrambling);
	}

	[Fact]
	public void TouchingTheSevenLetterWordRunsTheTutorial() {
		AtTheWord(false);
		Assert.True(HeroController.showingScrambleTutorial);
		Assert.True(Level.hero.thisRigidBody.isKinematic);
		Assert.True(Level.hero.facingRight);
		Assert.True(Level.hero.blockMovent);
		Assert.True(Blurred());
		Assert.True(Menu.menuNotAllowed);
		// The fourth letter is frozen as well as the hero while the tutorial runs.
		Assert.True(WordCraft.horizontalWordsLetters[0][3].masterTransform.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal(WordScrambler.TutorialPhase.start, WordScrambler.tutorialPhase);

		Level.Run(1, "Scramble");
		Assert.Equal(0, WordScrambler.shownTutorialPhase);
		Level.Run(1, "PassScramble");
		Level.Run(1, "PassScramble");
		// Each pass moves the shown tutorial phase on by one, from 0 to 2; one more frame closes
		// the tutorial and opens a real scramble that checks the tutorial word.
		Assert.Equal(2, WordScrambler.shownTutorialPhase);
		Level.Run(1);
		Assert.False(HeroController.showingScrambleTutorial);
		Assert.True(HeroController.heroIsScrambling);
		Assert.True(WordScrambler.checkingTutorialWord);

		// unsolved, a pass only highlights the region to work on
		Level.Run(1, "PassScramble");
		Assert.True(WordScrambler.tutorialRegionHighlighted);
		Assert.True(HeroController.heroIsScrambling);

		WordScrambler.scrambledWord					= WordScrambler.tutorialSolution;
		Level.Run(1, "PassScramble");
		Assert.False(HeroController.heroIsScrambling);
		Assert.False(Level.hero.blockMovent);
		Assert.False(WordScrambler.checkingTutorialWord);
		Assert.True(Menu.wordScramblerTutButtonTextShownDone);
		Assert.Equal("letters", Word());
		Level.Run(10, "Horizontal=-1");
		// With movement released, walking left takes the hero back past x 95.
		Assert.True(Level.hero.transform.position.x < 95.0f);
	}
}
