/*
 * Captures the screen to a PNG in the app's writable data folder and later shows it in a UI
 * Image. TakeScreenshot starts a coroutine that waits for the end of the frame so that UI is
 * drawn. It then reads the full screen into a new texture and writes the encoded bytes to a fixed
 * file name. LoadScreenShot reads that file back into a new texture, wraps it in a sprite, shows
 * it and hands it back. The static instance refers to whichever object ran Awake last.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;

public class Screenshot : MonoBehaviour
{
	public Camera myCamera;
    public Image screenShot;
    public static Screenshot instance;

    private void Awake()
    {
        instance = this;
    }
    IEnumerator DoTakeScreenshot()
    {
        //Make sure we wait until the end of the render so the screenshot includes all UI and effects
        yield return new WaitForEndOfFrame();

        //create a path to the app's data dir and generate a filename
        string path = Application.persistentDataPath + "/" + "CameraScreenshot" + ".png";

        //Create a new texture with the width and height of the screen

        Texture2D screenImage = new Texture2D(Screen.width, Screen.height);

        //Read the pixels in the Rect starting at 0,0 and ending at the screen's width and height
        screenImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenImage.Apply();
        //Encode the texture in PNG format
        byte[] imageBytes = screenImage.EncodeToPNG();
        Destroy(screenImage);

        //Write the returned byte array to a file in the data folder


        File.WriteAllBytes(path, imageBytes);

        Debug.Log("Saved " + "CameraScreenshot" + ".png");
    }

    //*****************************************
    //Show screenshot take from camera
    public void TakeScreenshot()
    {
        StartCoroutine(DoTakeScreenshot());
    }

    //******************************************
    public Sprite LoadScreenShot()
    {
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/" + "CameraScreenshot" + ".png"));
        // The sprite covers the whole texture, pivots at its centre and uses 100 pixels per unit.
        Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);
        screenShot.sprite = sprite;
        return sprite;
    }
}
