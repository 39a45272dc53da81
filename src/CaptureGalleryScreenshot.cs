using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Saves the screen to a new picture in the player's gallery folder.
/// </summary>
public class CaptureGalleryScreenshot : Singleton<CaptureGalleryScreenshot>
{
    public void TakeScreenshot()
    {
        // The time in the name gives each capture a file of its own.
        string path = Path.Combine(Application.persistentDataPath, "Slime_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + ".png");
        ScreenCapture.CaptureScreenshot(path);
    }
}
