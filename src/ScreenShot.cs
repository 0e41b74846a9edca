/*
 * Captures the screen and opens an Android share sheet with the image and a score message. Share
 * starts the capture coroutine only when none is running, and ShareMessage must first be filled by
 * GenerateShareMessaage, which ScoreSystem.OnDeath calls.
 */
using UnityEngine;
using System.Collections;
using System;

public class ScreenShot : MonoBehaviour {

    public static ScreenShot instance;

    public string ScreenshotName = "screenshot.png";

    public string subject;
    public string ShareMessage;        //  This is sent to the share dialog to populate the text field for the user !!.
    public string url;

    private bool isProcessing = false;



    public void ShareScreenshotWithText()
    {

    }

    public void GenerateShareMessaage()
    {
        ShareMessage = "I Scored " + ScoreSystem.instance.scoreCount + 
                       " points in Arrow Swings! Can You beat my Score? https://play.google.com/store/apps/details?id=com.renlero.arrowswings";
    }

    void Awake()
    {
        // Each Awake overwrites instance, so the latest ScreenShot to wake is the one reached.
        instance = this;
    }

    public void Share()
    {
        if(!isProcessing)
        {
            StartCoroutine(ShareScreenshot());
        }
    }

    public IEnumerator ShareScreenshot()
    {
        isProcessing = true;
        // Waiting for the end of the frame captures the fully rendered frame.
        yield return new WaitForEndOfFrame();

        
        string screenShotPath = Application.persistentDataPath + "/" + ScreenshotName;
        Application.CaptureScreenshot(ScreenshotName);

        // The one-second wait gives the capture time to be written before the file is shared.
        yield return new WaitForSeconds(1);

        // Released before the share sheet, so a share that throws doesn't block later ones.
        isProcessing = false;

        // In the editor only the screenshot is taken.
        if (!Application.isEditor)
        {


            // Builds an ACTION_SEND intent carrying the PNG as EXTRA_STREAM and the message as
            // EXTRA_TEXT, wraps it in a chooser and starts it from the current activity.
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + screenShotPath);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), ShareMessage);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
            currentActivity.Call("startActivity", jChooser);
            
        }
    }
}
