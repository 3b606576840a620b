// Stand-in for the Android play-service sign-in component: it connects at once and tells the
// scripts on its object with PlayerConnectd. No account or server is reached.
using UnityEngine;

public class PlayServiceSignIn : MonoBehaviour
{
    void ConnectToPlaySertivce()
    {
        gameObject.SendMessage("PlayerConnectd");
    }
}
