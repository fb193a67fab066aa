/*
 * Captures the screen to a PNG under the project's Resources folder and later shows it in a UI
 * Image. TakeScreenshot starts a coroutine that waits for the end of the frame so that UI is
 * drawn. It then reads the full screen into a new texture and writes the encoded bytes to a fixed
 * file name. LoadScreenShot loads that file back through Resources by the same name and wraps it
 * in a sprite. The static instance refers to whichever object ran Awake last.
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

        //create a path to the project dir and generate a filename
        string path = Application.dataPath + "/Resources/" + "CameraScreenshot" + ".png";

        //Create a new texture with the width and height of the screen

        Texture2D screenImage = new Texture2D(Screen.width, Screen.height);

        //Read the pixels in the Rect starting at 0,0 and ending at the screen's width and height
        screenImage.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenImage.Apply();
        //Encode the texture in PNG format
        byte[] imageBytes = screenImage.EncodeToPNG();

        //Write the returned byte array to a file in the project folder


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
    public void LoadScreenShot()
    {
        Texture2D texture = Resources.Load("CameraScreenshot") as Texture2D;
        // The sprite covers the whole texture, pivots at its centre and uses 100 pixels per unit.
        Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100f);
        screenShot.sprite = sprite;
    }
}
