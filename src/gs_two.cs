/*
 * Downloads the user's two-player game history and shows it as rows: Start hides the popups and
 * starts chk(), which posts player_id and fills one row per record in the reply. The first record
 * fills the prefabButton row itself, and later records each fill a clone under mRect, which grows
 * to hold them. A failed request or an empty history shows the popup, and closing it goes back to
 * the game_history scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gs_two : MonoBehaviour {

    public GameObject prefabButton;
    public RectTransform mRect;
    public GameObject loading;
    public GameObject pop;
    public Text pop_text;

    string url = btn_script.base_url + "application/gs_2.php";

    string ret;

    // Use this for initialization
    void Start () {
        pop.SetActive(false);
        loading.SetActive(false);
        StartCoroutine(chk());
    }

    public void back()
    {
        SceneManager.LoadScene("game_history");
    }
    public void cross_pop()
    {
        pop.SetActive(false);
        SceneManager.LoadScene("game_history");
    }


    IEnumerator chk()
    {
        loading.SetActive(true);
        WWWForm form = new WWWForm();
        form.AddField("user_id", player_data.player_id);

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
            string[] games = ret.Split('*');
            // Fields are separated by '*': field 0 is ignored, and field 1 is either 0, meaning no
            // games, or the first record, so at least one '*' must be present.
            if (games[1].Equals("0"))
            {
                loading.SetActive(false);
                pop.SetActive(true);
                pop_text.text = "NO Game History";
            }
            else
            {
                loading.SetActive(false);
                Debug.Log(games.Length);
                if (games.Length > 2)
                {
                    // Records 2 onward each add one cloned row and 300 units of height; three
                    // records give two clones and 600 more units.
                    for (int i = 2; i <= games.Length - 1; i++)
                    {
                        mRect.sizeDelta = new Vector2(mRect.sizeDelta.x, mRect.sizeDelta.y + 300f);
                        GameObject newButton = Instantiate(prefabButton);
                        newButton.transform.SetParent(mRect, true);
                        // Parenting with the world transform kept changes the clone's local scale,
                        // so it is set back to 1.
                        newButton.transform.localScale = new Vector3(1f, 1f, 1f);
                        // Each record splits on '|' into result flag, date-time and prize, which
                        // fill children 2, 3 and 1; only flags 0 and 1 change the result text.
                        string[] game = games[i].Split('|');
                        GameObject date_time = newButton.transform.GetChild(3).gameObject;
                        GameObject prize = newButton.transform.GetChild(1).gameObject;
                        GameObject win_lose = newButton.transform.GetChild(2).gameObject;
                        date_time.GetComponent<Text>().text = game[1];
                        prize.GetComponent<Text>().text = game[2];
                        if (game[0].Equals("0"))
                        {
                            win_lose.GetComponent<Text>().text = "Loose";
                        }
                        if (game[0].Equals("1"))
                        {
                            win_lose.GetComponent<Text>().text = "Win";
                        }

                    }
                }
                // The template row receives record 1 only after every clone has been made, so the
                // clones do not carry this record's text.
                if (games.Length >= 2)
                {
                    string[] game = games[1].Split('|');
                    GameObject date_time = prefabButton.transform.GetChild(3).gameObject;
                    GameObject prize = prefabButton.transform.GetChild(1).gameObject;
                    GameObject win_lose = prefabButton.transform.GetChild(2).gameObject;
                    date_time.GetComponent<Text>().text = game[1];
                    prize.GetComponent<Text>().text = game[2];
                    if (game[0].Equals("0"))
                    {
                        win_lose.GetComponent<Text>().text = "Loose";
                    }
                    if (game[0].Equals("1"))
                    {
                        win_lose.GetComponent<Text>().text = "Win";
                    }
                }
            }
        }
    }
}
