/// <summary>
/// Static table state that survives scene loads; type and name1 hold seats 1 to 4 at indices 0 to
/// 3.
/// </summary>
public class player_status
{
    public static int board_status;
    public static int num_of_player;
    public static string game_play_type;
    public static int position_of_sbot;
    public static int coin;
    public static string[] type = new string[4];
    public static string[] name1 = new string[4];
    public static int[] position_of_player = new int[2];
}
