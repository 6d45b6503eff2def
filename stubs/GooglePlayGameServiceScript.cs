// Stand-in for the Google Play Games sign-in service: it logs what it is asked and signs nobody in.
using UnityEngine;

public class GooglePlayGameServiceScript
{
    public static readonly GooglePlayGameServiceScript Instance = new GooglePlayGameServiceScript();

    public void SignIn()
    {
        Debug.Log("[play games] sign-in asked");
    }
}
