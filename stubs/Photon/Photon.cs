// Stand-in for the Photon cloud (Photon.Pun, Photon.Realtime), a game's server that is not rebuilt: only the members
// that photon_mp calls. Rooms are kept in memory in this process, so that the host or a test can open another
// player's room before photon_mp joins one.
using System.Collections.Generic;
using Photon.Realtime;
using UnityEngine;

namespace Photon.Realtime
{
    public class RoomOptions
    {
        public int MaxPlayers;
    }

    public class Room
    {
        public string Name;
        public int PlayerCount;
        public int MaxPlayers;
    }
}

namespace Photon.Pun
{
    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        public virtual void OnJoinedRoom()
        {
        }

        public virtual void OnJoinRandomFailed(short returnCode, string message)
        {
        }
    }

    public static class PhotonNetwork
    {
        public static List<Room> rooms = new List<Room>();
        public static Room CurrentRoom;

        public static bool JoinRandomRoom()
        {
            Room open = rooms.Find(room => room.PlayerCount < room.MaxPlayers);
            if (open == null)
            {
                callbacks().OnJoinRandomFailed(32760, "No match found");
            }
            else
            {
                join(open);
            }
            return true;
        }

        public static bool CreateRoom(string roomName, RoomOptions roomOptions)
        {
            Room created = new Room { Name = roomName, MaxPlayers = roomOptions.MaxPlayers };
            rooms.Add(created);
            join(created);
            return true;
        }

        public static bool LeaveRoom()
        {
            CurrentRoom.PlayerCount -= 1;
            if (CurrentRoom.PlayerCount == 0)
            {
                rooms.Remove(CurrentRoom);
            }
            CurrentRoom = null;
            return true;
        }

        static void join(Room room)
        {
            room.PlayerCount += 1;
            CurrentRoom = room;
            callbacks().OnJoinedRoom();
        }

        static MonoBehaviourPunCallbacks callbacks()
        {
            return Object.FindObjectOfType<MonoBehaviourPunCallbacks>();
        }
    }
}
