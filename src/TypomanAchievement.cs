/// <summary>
/// Counts what the achievements are earned by.
/// </summary>
public static class TypomanAchievement {

	public static int		deaths;
	public static int		worldScramblerUses;

	public static void HeroDied() {
		deaths++;
	}

	public static void WorldScramblerUsed() {
		worldScramblerUses++;
	}
}
