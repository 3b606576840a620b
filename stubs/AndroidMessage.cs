// Stand-in for the Android native plugin's message dialog: the device dialog is printed as a line.
using UnityEngine;

public class AndroidMessage
{
    public static AndroidMessage Create(string title, string message)
    {
        Debug.Log(title + ": " + message);
        return new AndroidMessage();
    }
}
