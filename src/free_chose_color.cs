/*
 * Prepares a match from the lobby: Start fills the shared player_status seats with three randomly
 * named bots and the human in seat four, the colour handlers store the chosen colour in
 * board_status, and play() works out, per game_play_type, whether a special bot takes a seat and
 * what the coin balances become after the entry fee. searching() then makes that mode's server
 * call, commits balances locally only after the server accepts, and loads the match scene after a
 * timed wait and the vs screen. player_data.match counts games down from 10 and, checked against
 * the win numbers, decides where the special bot appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;

public class free_chose_color : MonoBehaviour
{

    /// <summary>
    /// Panels for the two-player and four-player layouts; Start shows one of them based on
    /// num_of_player, except in tournament mode.
    /// </summary>
    public GameObject player_2;
    public GameObject player_4;
    /// <summary>
    /// Selection highlights for the four colours; every colour handler leaves exactly one of them
    /// active.
    /// </summary>
    public GameObject s_red;
    public GameObject s_yellow;
    public GameObject s_green;
    public GameObject s_blue;
    /// <summary>
    /// Three bot display names drawn in Start and copied into name1 seats 0 to 2.
    /// </summary>
    string[] bot_names;
    /// <summary>
    /// loading covers any server call or timed search, pop with pop_text reports errors, and vs is
    /// the versus screen shown for 4.15 seconds before a scene load.
    /// </summary>
    public GameObject loading;
    public GameObject assign;
    public GameObject pop;
    public GameObject vs;
    /// <summary>
    /// play() disables this on the first tap and only pop_cross re-enables it, so a second tap
    /// cannot start another search while one is running.
    /// </summary>
    public GameObject btn_play;
    public Text pop_text;
    /// <summary>
    /// Coin update endpoint used by the vsmp and pvt branches of searching(); url2 is the
    /// tournament match update endpoint.
    /// </summary>
    string url = btn_script.base_url + "application/update_coin.php";
    string url2 = btn_script.base_url + "application/update_match.php";
    /// <summary>
    /// Raw server replies from the last coin request and the last tournament request.
    /// </summary>
    string ret;
    string ret2;
    /// <summary>
    /// Balances after the entry fee, computed in play() and sent by searching(); they reach
    /// player_data and PlayerPrefs only when the server answers with success.
    /// </summary>
    int remain_bonus_coin;
    int remain_special_coin;
    vs_details vs_Details;
    public static string vspc_name;
    /// <summary>
    /// Looked up in Awake, which runs before Start and before any button press; used to join a room
    /// in two-player vsmp.
    /// </summary>
    photon_mp photon_Mp;

    /// <summary>
    /// Static flag read by other components: play() sets it true when it places a special bot, and
    /// the vspc, tournament, pvt and real_c_ass paths set it false.
    /// </summary>
    public static bool s_bot_status = true;
    // Use this for initialization
    void Awake()
    {
        photon_Mp = FindObjectOfType<photon_mp>();
    }
    void Start()
    {
        // Re-enabled on scene entry because play() disables it.
        btn_play.GetComponent<Button>().interactable = true;
        vs_Details = FindObjectOfType<vs_details>();
        assign.SetActive(false);
        pop.SetActive(false);
        loading.SetActive(false);
        vs.SetActive(false);
        // Each name is drawn independently, so two bots can share a name; Random.Range with int
        // bounds excludes the upper bound, so any index of a non-empty names array can be picked.
        bot_names = new string[3];
        bot_names[0] = name_list.names[Random.Range(0, name_list.names.Length)];
        bot_names[1] = name_list.names[Random.Range(0, name_list.names.Length)];
        bot_names[2] = name_list.names[Random.Range(0, name_list.names.Length)];
        Debug.Log(player_status.num_of_player);
        // In tournament mode both panels keep their scene state; a num_of_player other than 2 or 4
        // also changes neither panel.
        if (player_status.game_play_type != "tournament")
        {
            if (player_status.num_of_player == 2)
            {
                player_2.SetActive(true);
                player_4.SetActive(false);
            }
            if (player_status.num_of_player == 4)
            {
                player_2.SetActive(false);
                player_4.SetActive(true);
            }
        }
        // Blue is the default: its highlight is on and board_status is 4, the same state that
        // blue() sets.
        s_blue.SetActive(true);
        s_green.SetActive(false);
        s_red.SetActive(false);
        s_yellow.SetActive(false);
        player_status.board_status = 4;
        // position_of_sbot is a 1-based seat for the special bot: seat 2 with two players, or 1, 2
        // or 3 with four players because the int upper bound 4 is excluded; play() indexes type
        // with position_of_sbot - 1, so for two or four players this always lands on a bot seat.
        if (player_status.num_of_player == 2)
        {
            player_status.position_of_sbot = 2;
        }
        if (player_status.num_of_player == 4)
        {
            player_status.position_of_sbot = Random.Range(1, 4);
        }
        // Seats 0 to 2 start as bots and seat 3 is the human, labelled YOU; play() may turn one
        // bot seat into sbot, and the vspc path renames seat 3.
        player_status.type[0] = "bot";
        player_status.type[1] = "bot";
        player_status.type[2] = "bot";
        player_status.type[3] = "human";
        player_status.name1[0] = bot_names[0];
        player_status.name1[1] = bot_names[1];
        player_status.name1[2] = bot_names[2];
        player_status.name1[3] = "YOU";
        s_blue.SetActive(true);
        s_green.SetActive(false);
        s_red.SetActive(false);
        s_yellow.SetActive(false);
        // In vspc, play() writes the player's name to name1[position_of_player[1] - 1]; with the 4
        // set here, that is index 3, the human seat.
        player_status.position_of_player[0] = 2;
        player_status.position_of_player[1] = 4;


    }

    /// <summary>
    /// Colour handlers: red stores 1, green 2, yellow 3 and blue 4 in board_status, which the pot
    /// colour components read in their Start, and each handler shows only its matching highlight.
    /// </summary>
    public void blue()
    {
        player_status.board_status = 4;
        s_blue.SetActive(true);
        s_green.SetActive(false);
        s_red.SetActive(false);
        s_yellow.SetActive(false);
    }
    public void red()
    {
        player_status.board_status = 1;
        s_blue.SetActive(false);
        s_green.SetActive(false);
        s_red.SetActive(true);
        s_yellow.SetActive(false);
    }
    public void green()
    {
        player_status.board_status = 2;
        s_blue.SetActive(false);
        s_green.SetActive(true);
        s_red.SetActive(false);
        s_yellow.SetActive(false);
    }
    public void yellow()
    {
        player_status.board_status = 3;
        s_blue.SetActive(false);
        s_green.SetActive(false);
        s_red.SetActive(false);
        s_yellow.SetActive(true);
    }

    /// <summary>
    /// Prepares the chosen mode, then starts searching(); the game_play_type checks are mutually
    /// exclusive, so at most one branch runs, and any other type leaves the play button disabled.
    /// </summary>
    public void play()
    {
        btn_play.GetComponent<Button>().interactable = false;
        if (player_status.game_play_type == "vsmp")
        {
            // Balances come from PlayerPrefs strings; int.Parse throws on a missing key, because
            // GetString then returns an empty string.
            remain_special_coin = int.Parse(PlayerPrefs.GetString("player_special_coin"));
            remain_bonus_coin = int.Parse(PlayerPrefs.GetString("player_bonus_coin"));
            // df_bot 0 never seats the special bot; 1, 3 or 5 seat it unless the current match
            // count equals win1, one of win1 to win3, or one of win1 to win5, and any other value
            // behaves like 1. Example: df_bot 3 with wins 2, 5 and 9 seats the bot in the seven
            // games where match is 10, 8, 7, 6, 4, 3 or 1.
            if (player_data.df_bot == 0)
            {
                s_bot_status = false;
            }
            else if (player_data.df_bot == 1)
            {
                if (player_data.match != player_data.win1)
                {
                    s_bot_status = true;
                    // Only the seat at position_of_sbot changes; the other seats keep the types
                    // set in Start.
                    player_status.type[player_status.position_of_sbot - 1] = "sbot";
                }
                else
                {
                    s_bot_status = false;
                }
            }
            else if (player_data.df_bot == 3)
            {
                if (player_data.match != player_data.win1 && player_data.match != player_data.win2 && player_data.match != player_data.win3)
                {
                    s_bot_status = true;
                    player_status.type[player_status.position_of_sbot - 1] = "sbot";
                }
                else
                {
                    s_bot_status = false;
                }
            }
            else if (player_data.df_bot == 5)
            {
                if (player_data.match != player_data.win1 && player_data.match != player_data.win2 && player_data.match != player_data.win3 && player_data.match != player_data.win4 && player_data.match != player_data.win5)
                {
                    s_bot_status = true;
                    player_status.type[player_status.position_of_sbot - 1] = "sbot";
                }
                else
                {
                    s_bot_status = false;
                }
            }
            else if (player_data.match != player_data.win1)
            {
                s_bot_status = true;
                player_status.type[player_status.position_of_sbot - 1] = "sbot";
            }
            else
            {
                s_bot_status = false;
            }
            // Entry requires special plus bonus coins to cover player_status.coin; the fee comes
            // out of bonus coins first and the rest from special coins. Example: bonus 30, special
            // 100 and fee 50 gives special 80 and bonus 0; with bonus 60 instead, the result is
            // bonus 10 and special 100.
            if (int.Parse(PlayerPrefs.GetString("player_special_coin")) + int.Parse(PlayerPrefs.GetString("player_bonus_coin")) >= player_status.coin)
            {
                if (int.Parse(PlayerPrefs.GetString("player_bonus_coin")) > 0)
                {
                    if (remain_bonus_coin >= player_status.coin)
                    {
                        remain_bonus_coin -= player_status.coin;
                    }
                    else
                    {
                        remain_special_coin = remain_special_coin + remain_bonus_coin - player_status.coin;
                        remain_bonus_coin = 0;
                    }

                }
                else
                {
                    // With no bonus coins the whole fee comes from special coins, and the total
                    // check above keeps the result at zero or more.
                    remain_special_coin -= player_status.coin;
                }
                // Nothing is saved yet; the new balances are committed in searching() only after
                // the server accepts them.
                vs_Details.set();
                StartCoroutine(searching());
            }
            else
            {
                // The play button stays disabled until pop_cross closes this popup.
                pop_text.text = "You Don't Enough coin";
                pop.SetActive(true);
            }
        }
        if (player_status.game_play_type == "vspc")
        {
            // position_of_player[1] is 4 from Start, so this replaces YOU in seat 3 with the
            // stored player name.
            player_status.name1[player_status.position_of_player[1] - 1] = player_data.player_name;
            vs_Details.set();
            StartCoroutine(searching());
        }
        if (player_status.game_play_type == "tournament")
        {
            vs_Details.set();
            StartCoroutine(searching());
        }
        // Private games never seat the special bot and skip vs_Details.set(); the fee is split
        // between bonus and special coins the same way as in vsmp.
        if (player_status.game_play_type == "pvt")
        {
            remain_special_coin = int.Parse(PlayerPrefs.GetString("player_special_coin"));
            remain_bonus_coin = int.Parse(PlayerPrefs.GetString("player_bonus_coin"));
            s_bot_status = false;

            if (int.Parse(PlayerPrefs.GetString("player_bonus_coin")) > 0)
            {
                if (remain_bonus_coin >= player_status.coin)
                {
                    remain_bonus_coin -= player_status.coin;
                }
                else
                {
                    remain_special_coin = remain_special_coin + remain_bonus_coin - player_status.coin;
                    remain_bonus_coin = 0;
                }

            }
            else
            {
                remain_special_coin -= player_status.coin;
            }
            StartCoroutine(searching());
        }
        
    }
    /// <summary>
    /// Runs the network or timed part of play() for the current mode; loading stays visible until a
    /// result, an error popup or a scene change.
    /// </summary>
    IEnumerator searching()
    {
        loading.SetActive(true);
        if (player_status.game_play_type == "vsmp")
        {
            Debug.Log(remain_special_coin);
            Debug.Log(remain_bonus_coin);
            // Sends the post-fee balances together with the stored phone and password; the server
            // reply decides whether they are kept.
            WWWForm form = new WWWForm();
            form.AddField("bonus_coin", remain_bonus_coin);
            form.AddField("special_coin", remain_special_coin);
            form.AddField("phone", PlayerPrefs.GetString("mobile"));
            form.AddField("password", PlayerPrefs.GetString("password"));

            
            using UnityWebRequest www = UnityWebRequest.Post(url, form);

            yield return www.SendWebRequest();

            // On a network or HTTP error the local balances stay as they were, since they are
            // written only in the success branch.
            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Check Your Internet Connection";
            }
            else
            {
                ret = www.downloadHandler.text;

                // The reply is read as colon-separated fields: a first field of 0 fails, otherwise
                // a second field of 1 succeeds and anything else fails, so 1:1 succeeds and 1:0
                // fails.
                string[] get_ret = ret.Split(':');
                if (get_ret[0].Equals("0"))
                {
                    loading.SetActive(false);
                    pop.SetActive(true);
                    pop_text.text = "Failed: Try again later";
                }
                else if (get_ret[1].Equals("1"))
                {
                    // The new balances are committed to memory and PlayerPrefs only now that the
                    // server holds them.
                    player_data.player_bonus_coin = remain_bonus_coin;
                    player_data.player_special_coin = remain_special_coin;
                    PlayerPrefs.SetString("player_special_coin", remain_special_coin.ToString());
                    PlayerPrefs.SetString("player_bonus_coin", remain_bonus_coin.ToString());
                    
                    // Two-player games hand over to photon_Mp.join_room with the static callfrom
                    // flag set, and this coroutine loads no scene itself; other player counts use
                    // a timed search and then load the scene.
                    if (player_status.num_of_player == 2)
                    {
                        photon_mp.callfrom = true;
                        photon_Mp.join_room();
                    }
                    else
                    {
                        // Counts this game off the cycle; at 0, five distinct win numbers from 1
                        // to 10 are drawn, match restarts at 10 and everything is saved, so the
                        // checks in play() see counts 10 down to 1 in each cycle.
                        player_data.match -= 1;
                        if (player_data.match == 0)
                        {
                            // Each draw repeats until it differs from the earlier ones;
                            // Random.Range(1, 11) gives 1 to 10, and with at most four values
                            // already taken every loop ends.
                            int win_number = Random.Range(1, 11);
                            player_data.win1 = win_number;
                            int win_number1 = Random.Range(1, 11);
                            while (win_number == win_number1)
                            {
                                win_number1 = Random.Range(1, 11);
                            }
                            player_data.win2 = win_number1;
                            int win_number2 = Random.Range(1, 11);
                            while ((win_number == win_number2) || (win_number2 == win_number1))
                            {
                                win_number2 = Random.Range(1, 11);
                            }
                            player_data.win3 = win_number2;
                            int win_number3 = Random.Range(1, 11);
                            while ((win_number == win_number3) || (win_number3 == win_number1) || (win_number3 == win_number2))
                            {
                                win_number3 = Random.Range(1, 11);
                            }
                            player_data.win4 = win_number3;
                            int win_number4 = Random.Range(1, 11);
                            while ((win_number == win_number4) || (win_number4 == win_number1) || (win_number4 == win_number2) || (win_number4 == win_number3))
                            {
                                win_number4 = Random.Range(1, 11);
                            }
                            player_data.win5 = win_number4;

                            player_data.match = 10;
                            PlayerPrefs.SetString("win1", win_number.ToString());
                            PlayerPrefs.SetString("win2", win_number1.ToString());
                            PlayerPrefs.SetString("win3", win_number2.ToString());
                            PlayerPrefs.SetString("win4", win_number3.ToString());
                            PlayerPrefs.SetString("win5", win_number4.ToString());
                        }
                        // match is saved after every game, not just on a reset, so the countdown
                        // survives an app restart.
                        PlayerPrefs.SetString("match", player_data.match.ToString());
                        // A random float wait of 15 to 17 seconds keeps the loading view up like a
                        // search; then vs shows for 4.15 seconds before the scene loads.
                        float delay = Random.Range(15F, 17F);
                        yield return new WaitForSeconds(delay);
                        loading.SetActive(false);
                        vs.SetActive(true);
                        yield return new WaitForSeconds(4.15f);
                        SceneManager.LoadScene("new game play");
                    }
                }
                else
                {
                    loading.SetActive(false);
                    pop.SetActive(true);
                    pop_text.text = "Failed: Try again later";
                }


            }
        }
        // vspc makes no server call: it clears the special bot flag, waits 7 to 17 seconds, shows
        // vs and loads the match scene.
        if (player_status.game_play_type == "vspc")
        {
            s_bot_status = false;
            float delay = Random.Range(7F, 17F);
            yield return new WaitForSeconds(delay);
            loading.SetActive(false);
            vs.SetActive(true);
            yield return new WaitForSeconds(4.15f);
            SceneManager.LoadScene("new game play");
        }
        if (player_status.game_play_type == "tournament")
        {
            // Sends the tournament match count minus one along with the ids and match_no; the
            // reply fails only when its second colon field is 0, whereas the coin reply is also
            // checked on its first field.
            int match = tournament_details.match - 1;
            WWWForm form = new WWWForm();
            form.AddField("user_id", player_data.player_id);
            form.AddField("tournament_id", tournament_details.p_id);
            form.AddField("match", match);
            form.AddField("match_no", tournament_details.match_no.ToString());

            using UnityWebRequest www_1 = UnityWebRequest.Post(url2, form);

            yield return www_1.SendWebRequest();

            if (www_1.isNetworkError || www_1.isHttpError)
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Check Your Internet Connection";
            }
            else
            {
                string[] check_error;
                ret2 = www_1.downloadHandler.text;
                Debug.Log(ret2);
                check_error=ret2.Split(':');
                if(check_error[1].Equals("0"))
                {
                    loading.SetActive(false);
                    pop.SetActive(true);
                    pop_text.text="Failed Try Again Later";
                }
                else
                {
                    s_bot_status = false;
                    float delay = Random.Range(7F, 17F);
                    yield return new WaitForSeconds(delay);
                    loading.SetActive(false);
                    vs.SetActive(true);
                    yield return new WaitForSeconds(4.15f);
                    SceneManager.LoadScene("new game play");
                }
            }
        }
        // Same coin update as vsmp, but on success it loads the pvt game play scene at once, with
        // no wait and no vs screen.
        if (player_status.game_play_type == "pvt")
        {
            Debug.Log(remain_special_coin);
            Debug.Log(remain_bonus_coin);
            WWWForm form = new WWWForm();
            form.AddField("bonus_coin", remain_bonus_coin);
            form.AddField("special_coin", remain_special_coin);
            form.AddField("phone", PlayerPrefs.GetString("mobile"));
            form.AddField("password", PlayerPrefs.GetString("password"));


            using UnityWebRequest www = UnityWebRequest.Post(url, form);

            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "Check Your Internet Connection";
            }
            else
            {
                ret = www.downloadHandler.text;

                string[] get_ret = ret.Split(':');
                if (get_ret[0].Equals("0"))
                {
                    loading.SetActive(false);
                    pop.SetActive(true);
                    pop_text.text = "Failed: Try again later";
                }
                else if (get_ret[1].Equals("1"))
                {
                    player_data.player_bonus_coin = remain_bonus_coin;
                    player_data.player_special_coin = remain_special_coin;
                    PlayerPrefs.SetString("player_special_coin", remain_special_coin.ToString());
                    PlayerPrefs.SetString("player_bonus_coin", remain_bonus_coin.ToString());

                    SceneManager.LoadScene("pvt game play");

                }
                else
                {
                    loading.SetActive(false);
                    pop.SetActive(true);
                    pop_text.text = "Failed: Try again later";
                }
            }
        }
        
    }

    /// <summary>
    /// Closes the error popup and re-enables the play button; this is the only place in this class
    /// that makes the lobby playable again after a failed attempt.
    /// </summary>
    public void pop_cross()
    {
        btn_play.GetComponent<Button>().interactable = true;
        pop.SetActive(false);
    }

    /// <summary>
    /// Public entry point that starts bot_c_ass; real_ass below does the same for real_c_ass.
    /// </summary>
    public void bot_assign()
    {
        StartCoroutine(bot_c_ass());
    }
    /// <summary>
    /// Counts a game off the same ten-game cycle as the four-player vsmp path and redraws the win
    /// numbers at 0; it then waits 17 to 27 seconds, shows vs for 4.15 seconds and loads the match
    /// scene.
    /// </summary>
    IEnumerator bot_c_ass()
    {
        player_data.match -= 1;
        if (player_data.match == 0)
        {
            int win_number = Random.Range(1, 11);
            player_data.win1 = win_number;
            int win_number1 = Random.Range(1, 11);
            while (win_number == win_number1)
            {
                win_number1 = Random.Range(1, 11);
            }
            player_data.win2 = win_number1;
            int win_number2 = Random.Range(1, 11);
            while ((win_number == win_number2) || (win_number2 == win_number1))
            {
                win_number2 = Random.Range(1, 11);
            }
            player_data.win3 = win_number2;
            int win_number3 = Random.Range(1, 11);
            while ((win_number == win_number3) || (win_number3 == win_number1) || (win_number3 == win_number2))
            {
                win_number3 = Random.Range(1, 11);
            }
            player_data.win4 = win_number3;
            int win_number4 = Random.Range(1, 11);
            while ((win_number == win_number4) || (win_number4 == win_number1) || (win_number4 == win_number2) || (win_number4 == win_number3))
            {
                win_number4 = Random.Range(1, 11);
            }
            player_data.win5 = win_number4;

            player_data.match = 10;
            PlayerPrefs.SetString("win1", win_number.ToString());
            PlayerPrefs.SetString("win2", win_number1.ToString());
            PlayerPrefs.SetString("win3", win_number2.ToString());
            PlayerPrefs.SetString("win4", win_number3.ToString());
            PlayerPrefs.SetString("win5", win_number4.ToString());
        }
        PlayerPrefs.SetString("match", player_data.match.ToString());
        float delay = Random.Range(17F, 27F);
        yield return new WaitForSeconds(delay);
        loading.SetActive(false);
        vs.SetActive(true);
        yield return new WaitForSeconds(4.15f);
        SceneManager.LoadScene("new game play");
    }
    public void real_ass()
    {
        StartCoroutine(real_c_ass());
    }

    /// <summary>
    /// Clears the special bot flag and sets type index 1 to bot before calling vs_Details.set(),
    /// then shows vs for 4.15 seconds and loads the pvt game play scene.
    /// </summary>
    IEnumerator real_c_ass()
    {
        s_bot_status = false;
        player_status.type[1] = "bot";
        vs_Details.set();
        loading.SetActive(false);
        vs.SetActive(true);
        yield return new WaitForSeconds(4.15f);
        SceneManager.LoadScene("pvt game play");
    }
}
