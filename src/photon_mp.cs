/*
 * Joins any open room or creates one, then waits for a second player and hands over to
 * free_chose_color: bot_assign if no one came, real_ass if someone did.
 */
using System.Collections;
using UnityEngine;
using Photon.Pun;
using Photon.Realtime;

public class photon_mp : MonoBehaviourPunCallbacks
{
    // Set when the colour screen asks for an opponent.
    public static bool callfrom;

    public void join_room()
    {
        PhotonNetwork.JoinRandomRoom();
    }

    public override void OnJoinRandomFailed(short returnCode, string message)
    {
        PhotonNetwork.CreateRoom(null, new RoomOptions { MaxPlayers = 2 });
    }

    public override void OnJoinedRoom()
    {
        StartCoroutine(wait_player());
    }

    IEnumerator wait_player()
    {
        float waited = 0f;
        // The count is checked before each one-second wait, so a full room goes on at once and a
        // lone player gives up after ten waits.
        while (PhotonNetwork.CurrentRoom.PlayerCount < 2 && waited < 10f)
        {
            yield return new WaitForSeconds(1f);
            waited += 1f;
        }
        if (PhotonNetwork.CurrentRoom.PlayerCount < 2)
        {
            PhotonNetwork.LeaveRoom();
            FindObjectOfType<free_chose_color>().bot_assign();
        }
        else if (callfrom)
        {
            callfrom = false;
            FindObjectOfType<free_chose_color>().real_ass();
        }
    }
}
