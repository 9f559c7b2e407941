// The start: plays the host's part. It builds the level, then reads lines of
// `<frames> [Axis=value ...] [Button ...]` and prints the hero's state after each.
using System;

public static class Program {

	public static void Main() {
		Level.Load();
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
