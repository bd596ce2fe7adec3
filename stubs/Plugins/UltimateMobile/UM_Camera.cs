// Stand-in for Ultimate Mobile's UM_Camera (no camera or photo gallery here): picking an image from the camera
// or the gallery answers a frame later with a small blank picture.
using System;
using UnityEngine;

public class UM_Camera : SA_Singleton<UM_Camera>
{
    public event Action<UM_ImagePickResult> OnImagePicked;

    public event Action<UM_ImageSaveResult> OnImageSaved;

    public void GetImageFromGallery()
    {
        AnswerPicked();
    }

    public void GetImageFromCamera()
    {
        AnswerPicked();
    }

    void AnswerPicked()
    {
        NativeAnswers.NextFrame(() =>
        {
            if (OnImagePicked != null)
            {
                OnImagePicked(new UM_ImagePickResult(true, new Texture2D(2, 2)));
            }
        });
    }
}

public class UM_ImagePickResult
{
    public UM_ImagePickResult(bool succeeded, Texture2D image)
    {
        IsSucceeded = succeeded;
        this.image = image;
    }

    public bool IsSucceeded { get; private set; }

    public Texture2D image { get; private set; }
}

public class UM_ImageSaveResult
{
    public UM_ImageSaveResult(bool succeeded, string imagePath)
    {
        IsSucceeded = succeeded;
        this.imagePath = imagePath;
    }

    public bool IsSucceeded { get; private set; }

    public string imagePath { get; private set; }
}
