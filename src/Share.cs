/*
 * Opens the Android share sheet with a fixed subject and store link, and opens the store page for
 * rating. The share runs as a coroutine that waits for the end of the frame. It then builds an
 * ACTION_SEND intent with plain-text extras through the Java bridge and wraps that intent in a
 * chooser. Finally it starts the chooser from Unity's current activity.
 */
using System.Collections;
using UnityEngine;
public class Share : MonoBehaviour
{
    string subject = "Share";
    string body = "https://play.google.com/store/apps/details?id=com.syriro.block2048";

    public void OnAndroidTextSharingClick()
    {
        StartCoroutine(ShareAndroidText());
    }

    IEnumerator ShareAndroidText()
    {
        yield return new WaitForEndOfFrame();

        //Create intent for action send
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // Intent setters return the intent itself, which is why each call is typed to return an
        // AndroidJavaObject.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

        //put text and subject extra
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
        
        //call createChooser method of activity class
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        //Pass Dialog title as text and image refrences
        AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Download it now:");
        currentActivity.Call("startActivity", jChooser);
    }

    public void RateUs()
    {
        // The market scheme is handled by the store app on Android devices.
        Application.OpenURL("market://details?id=com.syriro.block2048");
    }
}
