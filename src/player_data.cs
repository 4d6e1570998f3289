/// <summary>
/// Static player state that outlives scene loads; the tests set player_id, df_bot, match and the
/// win numbers directly.
/// </summary>
public class player_data
{
    public static string player_id;
    public static string player_name;
    public static int df_bot;
    public static int match;
    public static int win1;
    public static int win2;
    public static int win3;
    public static int win4;
    public static int win5;
    public static int player_bonus_coin;
    public static int player_special_coin;
}
