using UnityEngine;
using UnityEngine.UI;

public class vs_details : MonoBehaviour
{
    // The VS panel's name Texts, one for each seat that can be in play.
    public Text[] names;

    public void set()
    {
        int[] seats = { 1, 2, 3, 4 };
        if (player_status.num_of_player == 2)
        {
            seats = player_status.position_of_player;
        }
        for (int i = 0; i < names.Length; i++)
        {
            names[i].text = i < seats.Length ? player_status.name1[seats[i] - 1] : "";
        }
    }
}
