/*
 * Drives screens through host.load and host.press against one game_server on a loopback port that
 * was probed free, checking screen text, scene names and static state. All of that state is
 * static, so tests run one at a time. The constructor, which xUnit runs before each test, resets
 * the base URL, prefs, rooms and some player_data fields.
 */
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job from the start, through the host's own scenes, against the stand-in server on a free loopback port.
public class job_tests
{
    /// <summary>
    /// Static initializers run in order, so port is chosen before server binds to it; the server
    /// then lives for the whole test run.
    /// </summary>
    static int port = free_port();
    static game_server server = new game_server(port, null);

    static int free_port()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int free = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return free;
    }

    public job_tests()
    {
        // Set again before every test because server_down changes it.
        btn_script.base_url = "http://localhost:" + port + "/";
        PlayerPrefs.DeleteAll();
        PhotonNetwork.rooms.Clear();
        player_data.player_id = "1";
        player_data.df_bot = 0;
        player_data.match = 5;
    }

    static void server_down()
    {
        // A port that was just released has no listener, so posts fail to connect and the scripts
        // see a network error.
        btn_script.base_url = "http://localhost:" + free_port() + "/";
    }

    /// <summary>
    /// Everything here is set before host.load, so that it is already in place when load runs Awake
    /// and Start.
    /// </summary>
    static void choose(string type, int players, string password = "secret1", string bonus = "40")
    {
        player_status.game_play_type = type;
        player_status.num_of_player = players;
        player_status.coin = 50;
        PlayerPrefs.SetString("player_bonus_coin", bonus);
        PlayerPrefs.SetString("player_special_coin", "100");
        PlayerPrefs.SetString("mobile", "9000000001");
        PlayerPrefs.SetString("password", password);
        host.load("choose_color");
    }

    static string text(GameObject o)
    {
        return o.GetComponent<Text>().text;
    }

    static string[] rows()
    {
        // host.build gives each row the children frame, prize, win_lose and date, so indices 2, 3
        // and 1 read a row as win_lose|date|prize; the prefix also matches Instantiate copies,
        // whose names end in (Clone).
        return Engine.objects.Where(o => o.name.StartsWith("prefabButton"))
            .Select(o => text(o.transform.GetChild(2).gameObject) + "|" + text(o.transform.GetChild(3).gameObject) + "|" + text(o.transform.GetChild(1).gameObject)).ToArray();
    }

    [Fact]
    public void closing_instructions_opens_first_page()
    {
        host.load("instruction");
        host.press("button");
        // host builds no first_page scene, so only its name is set.
        Assert.Equal("first_page", host.scene);
    }

    [Fact]
    public void history_menu_opens_each_screen()
    {
        // host builds neither game_hist_tournament nor user either; the check is on the scene name
        // alone.
        string[,] buttons = { { "two_player_his", "game_hist_2player" }, { "four_player_his", "game_hist_4players" }, { "tournament_his", "game_hist_tournament" }, { "back1", "user" } };
        for (int i = 0; i < 4; i++)
        {
            host.load("game_history");
            host.press(buttons[i, 0]);
            Assert.Equal(buttons[i, 1], host.scene);
        }
    }

    [Fact]
    public void two_player_history_lists_each_game_then_goes_back()
    {
        host.load("game_hist_2player");
        // The rows come from user 1's games_2 in the server's data, in stored order.
        Assert.Equal(new[] { "Win|2026-11-02 18:20|20", "Loose|2026-11-05 21:02|0", "Win|2026-11-09 09:45|40" }, rows());
        host.press("back");
        Assert.Equal("game_history", host.scene);
    }

    [Fact]
    public void four_player_history_lists_each_game_then_goes_back()
    {
        host.load("game_hist_4players");
        Assert.Equal(new[] { "Loose|2026-11-03 19:10|0", "Win|2026-11-07 20:30|80" }, rows());
        host.press("cross_pop");
        Assert.Equal("game_history", host.scene);
    }

    [Fact]
    public void history_tells_of_no_games_and_of_no_server()
    {
        string[] scenes = { "game_hist_2player", "game_hist_4players" };
        // gs_2.php and gs_4.php answer 1*0 both for an unknown user and for a user with no games.
        player_data.player_id = "2";
        foreach (string scene in scenes)
        {
            host.load(scene);
            Assert.Contains("pop_text: \"NO Game History\"", host.screen());
        }
        server_down();
        foreach (string scene in scenes)
        {
            host.load(scene);
            Assert.Contains("pop_text: \"Check Your Internet Connection\"", host.screen());
        }
    }

    [Fact]
    public void colour_choice_seats_bots_and_marks_the_colour()
    {
        choose("vspc", 4);
        // In vspc with four players, seats 1 to 3 take bots and seat 4, the human, is named YOU.
        Assert.Equal(new[] { "bot", "bot", "bot", "human" }, player_status.type);
        Assert.Equal("YOU", player_status.name1[3]);
        Assert.All(player_status.name1.Take(3), name => Assert.Contains(name, name_list.names));
        Assert.True(host.find("player_4").activeSelf && !host.find("player_2").activeSelf);
        string[] markers = { "s_red", "s_green", "s_yellow", "s_blue" };
        string[] buttons = { "red", "green", "yellow", "blue" };
        // The buttons red, green, yellow and blue give board_status 1 to 4 in that order, each
        // time leaving only the matching marker active.
        for (int status = 1; status <= 4; status++)
        {
            host.press(buttons[status - 1]);
            Assert.Equal(status, player_status.board_status);
            Assert.Equal(new[] { markers[status - 1] }, markers.Where(m => host.find(m).activeSelf));
        }
    }

    [Fact]
    public void colour_choice_shows_the_panel_of_the_mode()
    {
        choose("vsmp", 2);
        Assert.True(host.find("player_2").activeSelf && !host.find("player_4").activeSelf);
        choose("tournament", 4);
        Assert.False(host.find("player_2").activeSelf || host.find("player_4").activeSelf);
    }

    [Fact]
    public void pots_take_the_colours_of_the_board()
    {
        Color[] turn = { Color.green, new Color(1f, 222f / 255f, 67f / 255f, 1f), new Color(47f / 255f, 155f / 255f, 207f / 255f, 1f), new Color(252f / 255f, 71f / 255f, 71f / 255f, 1f) };
        for (int status = 1; status <= 4; status++)
        {
            player_status.board_status = status;
            host.load("new game play");
            for (int pot = 1; pot <= 4; pot++)
            {
                // Pot p at status s expects turn[(s+p-2)%4]: status 1 gives pots 1 to 4 the
                // colours turn[0] to turn[3], and status 3 gives pot 4 turn[1]. Struct equality
                // compares each float exactly.
                Assert.Equal(turn[(status + pot - 2) % 4], host.find("pot_" + pot).GetComponent<Image>().color);
            }
        }
    }

    [Fact]
    public void play_against_the_computer_seats_the_player_and_starts_the_board()
    {
        player_data.player_name = "Meena";
        choose("vspc", 4);
        // Taken before play, since loading the next scene clears Engine.objects and find would
        // then miss them; the objects held here stay readable.
        GameObject vs = host.find("vs");
        GameObject name_4 = host.find("vs_name_4");
        host.press("play");
        Assert.Equal("new game play", host.scene);
        Assert.True(vs.activeSelf);
        Assert.Equal("Meena", text(name_4));
    }

    [Fact]
    public void paid_play_for_four_takes_bonus_coins_first_and_draws_new_win_numbers()
    {
        player_data.df_bot = 1;
        player_data.match = 1;
        player_data.win1 = 3;
        choose("vsmp", 4);
        host.press("play");
        Assert.Equal("sbot", player_status.type[player_status.position_of_sbot - 1]);
        Assert.Equal("new game play", host.scene);
        // A fee of 50 against 40 bonus and 100 special coins: bonus drops to 0 and the other 10
        // comes from special, leaving 90.
        Assert.Equal(new[] { "0", "90" }, new[] { PlayerPrefs.GetString("player_bonus_coin"), PlayerPrefs.GetString("player_special_coin") });
        Assert.Equal(90, player_data.player_special_coin);
        Assert.Equal("10", PlayerPrefs.GetString("match"));
        int[] wins = { player_data.win1, player_data.win2, player_data.win3, player_data.win4, player_data.win5 };
        Assert.Equal(wins.Select(w => w.ToString()), new[] { "win1", "win2", "win3", "win4", "win5" }.Select(PlayerPrefs.GetString));
        // Five distinct win numbers, each from 1 to 10, are written both to player_data and to the
        // prefs win1 to win5.
        Assert.Equal(5, wins.Distinct().Count(w => w >= 1 && w <= 10));
    }

    [Fact]
    public void paid_play_refusals_show_their_message_until_closed()
    {
        // A wrong password makes update_coin.php answer 0:0.
        choose("vsmp", 4, "wrong");
        host.press("play");
        Assert.Contains("pop_text: \"Failed: Try again later\"", host.screen());
        server_down();
        choose("vsmp", 4);
        host.press("play");
        Assert.Contains("pop_text: \"Check Your Internet Connection\"", host.screen());
        player_status.coin = 500;
        host.press("pop_cross");
        host.press("play");
        Assert.Contains("pop_text: \"You Don't Enough coin\"", host.screen());
        Assert.False(host.find("loading").activeSelf);
        host.press("pop_cross");
        Assert.False(host.find("pop").activeSelf);
        Assert.Contains("btn_play: enabled", host.screen());
    }

    [Fact]
    public void super_bot_sits_in_unless_the_match_is_a_win_number()
    {
        // df_bot, match, whether the super bot plays; win numbers 1 to 5.
        int[,] cases = { { 0, 7, 0 }, { 1, 1, 0 }, { 1, 2, 1 }, { 3, 3, 0 }, { 3, 4, 1 }, { 5, 3, 0 }, { 5, 5, 0 }, { 5, 6, 1 }, { 2, 1, 0 }, { 2, 6, 1 } };
        // The cases read as follows: there is no super bot when df_bot is 0, or when match equals
        // one of the first df_bot win numbers. For example, df_bot 3 with match 4 checks only 1, 2
        // and 3, so a super bot is expected.
        for (int i = 0; i < cases.GetLength(0); i++)
        {
            player_data.df_bot = cases[i, 0];
            player_data.match = cases[i, 1];
            (player_data.win1, player_data.win2, player_data.win3, player_data.win4, player_data.win5) = (1, 2, 3, 4, 5);
            choose("vsmp", 4);
            player_status.coin = 500;
            host.press("play");
            Assert.Equal(cases[i, 2] == 1, player_status.type.Contains("sbot"));
            Assert.Equal(cases[i, 2] == 1, free_chose_color.s_bot_status);
        }
    }

    [Fact]
    public void paid_play_for_two_meets_a_waiting_player_or_a_bot()
    {
        player_data.match = 1;
        choose("vsmp", 2);
        // With no room open, the Photon path creates a room, waits ten simulated seconds alone,
        // then leaves it; this drops its count to 0 and removes it before the game goes on.
        host.press("play");
        Assert.Equal("new game play", host.scene);
        Assert.Equal("10", PlayerPrefs.GetString("match"));
        int[] wins = { player_data.win1, player_data.win2, player_data.win3, player_data.win4, player_data.win5 };
        Assert.Equal(wins.Select(w => w.ToString()), new[] { "win1", "win2", "win3", "win4", "win5" }.Select(PlayerPrefs.GetString));
        Assert.Empty(PhotonNetwork.rooms);
        // rival holds one of two players, so a random join enters it, its count reaches 2 and the
        // wait ends without waiting.
        host.set("photon.room=rival");
        choose("vsmp", 2);
        GameObject name_2 = host.find("vs_name_2");
        host.press("play");
        Assert.Equal("pvt game play", host.scene);
        Assert.Equal("YOU", text(name_2));
    }

    [Fact]
    public void tournament_match_is_recorded_before_play()
    {
        tournament_details.p_id = "7";
        tournament_details.match = 3;
        choose("tournament", 4);
        host.press("play");
        Assert.Equal("new game play", host.scene);
        tournament_details.p_id = "9";
        choose("tournament", 4);
        host.press("play");
        // The test expects p_id 9 to be refused; update_match.php answers 1:0 when the user has no
        // tournament with the posted tournament_id.
        Assert.Contains("pop_text: \"Failed Try Again Later\"", host.screen());
    }

    [Fact]
    public void private_table_takes_the_fee_then_opens_the_table()
    {
        choose("pvt", 2, bonus: "0");
        host.press("play");
        Assert.Equal("pvt game play", host.scene);
        // With no bonus coins, the whole fee of 50 comes from special coins, so 100 becomes 50.
        Assert.Equal(new[] { "0", "50" }, new[] { PlayerPrefs.GetString("player_bonus_coin"), PlayerPrefs.GetString("player_special_coin") });
    }
}
