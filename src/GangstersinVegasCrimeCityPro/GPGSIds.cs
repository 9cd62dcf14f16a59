/*
 * Leaderboard and achievement identifiers kept as const strings, so code that references them
 * embeds the values at compile time.
 */
namespace GangstersinVegasCrimeCityPro
{
	public static class GPGSIds 
	{
		public 	const string leaderboard_money_catcher 	= "LEADERBOARD_ID_MONEY_CATCHER";
		public 	const string leaderboard_dark_souls  	= "LEADERBOARD_ID_DARK_SOULS";
		public 	const string leaderboard_grab_king 		  = "LEADERBOARD_ID_GRAB_KING";
		public 	const string achievement_gangster      = "ACHIEVEMENT_ID_GANGSTER";

	}
}
