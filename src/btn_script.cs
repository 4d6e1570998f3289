public class btn_script
{
    // The game server's address; by default the stand-in server on this machine (stubs/server).
    public static string base_url = "http://localhost:8085/";
}
