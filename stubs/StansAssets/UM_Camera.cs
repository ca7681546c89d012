// Stand-in for Stan's Assets Ultimate Mobile UM_Camera: there is no screen or photo gallery here,
// so the save is printed and reported as done through OnImageSaved.
using System;
using UnityEngine;

public class UM_Camera : SA_Singleton<UM_Camera>
{
    public event Action<UM_ImageSaveResult> OnImageSaved;

    public void SaveScreenshotToGallery()
    {
        Debug.Log("[Camera] screenshot saved to the gallery");
        if (OnImageSaved != null)
            OnImageSaved(new UM_ImageSaveResult(true));
    }
}
