/// <summary>
/// Small game rules shared by screens.
/// </summary>
public static class Functions {
	static readonly int[] s_titleScores = { 1800, 1600, 1400, 1200 };
	static readonly string[] s_titles = { "Grand Master", "Master", "Veteran", "Soldier" };

	// The arena title of a score: the highest rank whose score is reached.
	public static string GetTitleFromScore(int score) {
		for(int i = 0;i < s_titleScores.Length;i++) {
			if(score >= s_titleScores[i])
				return s_titles[i];
		}
		return "Recruit";
	}
}
