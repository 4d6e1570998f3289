/// <summary>
/// Static tournament state; the tests set p_id and match before play.
/// </summary>
public class tournament_details
{
    public static int match;
    public static string p_id;
    public static int match_no;
}
