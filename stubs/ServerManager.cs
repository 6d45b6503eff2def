// Stand-in for the tournament server's client: it logs what it is asked and invents no result.
// pME is the player's own entry of the last tournament, as the server would hand it over.
using UnityEngine;

public class ServerManager
{
    public static readonly ServerManager Instance = new ServerManager();
    public readonly Entry pME = new Entry();

    public class Entry
    {
        public int rank;
        public bool Has_Claimed;
        public bool isUpdated;
    }

    public void LogIn(string id, string userName)
    {
        Debug.Log("[tournament server] log-in asked for '" + id + "' '" + userName + "'");
    }

    public void CheckReward()
    {
        Debug.Log("[tournament server] reward check asked");
    }
}
