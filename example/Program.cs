// The start: plays the host's part. It builds the level, then reads lines of
// `<frames> [Axis=value ...] [Button ...]` and prints the hero's state after each.
using System;

public static class Program {

	public static void Main(string[] args) {
		Level.Load();
		// optional: the hero's start x, then "tutorial" for a scramble tutorial not yet shown
		if (args.Length > 0) {
			Level.hero.transform.position				= new UnityEngine.Vector3(float.Parse(args[0], System.Globalization.CultureInfo.InvariantCulture), 0.0f, 0.0f);
			Menu.wordScramblerTutButtonTextShownDone	= args.Length < 2 || args[1] != "tutorial";
		}
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words		= line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			int frames;
			if (words.Length == 0 || !int.TryParse(words[0], out frames)) {
				continue;
			}
			string[] inputs		= new string[words.Length - 1];
			Array.Copy(words, 1, inputs, 0, inputs.Length);
			Level.Run(frames, inputs);
			Console.WriteLine(Level.Describe());
		}
	}
}
