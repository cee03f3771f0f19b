/*
 * Opens a native share view through an imported "__Internal" function, called only on iOS with
 * this object's name and the message; other platforms do nothing. Awake keeps the first instance
 * as the shared one.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class ShareController : MonoBehaviour
{
    [DllImport("__Internal")]
    private static extern void showShareView(string gameobjectName, string message);

    private static ShareController sharedInstance;

    void Awake ()
    {
        if (sharedInstance == null) {
            sharedInstance = this;
        }
    }

    void Start ()
    {
    }

    public static ShareController SharedController ()
    {
        return sharedInstance;
    }

    public void ShowView (string message)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            showShareView (this.gameObject.name, message);
        }
    }


}
