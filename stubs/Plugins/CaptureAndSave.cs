// Stands in for the CaptureAndSave plug-in: the screen capture and the photo album, telling CaptureAndSaveEventListener.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CaptureAndSave : MonoBehaviour
{
	public readonly List<string> album = new List<string> ();

	public void CaptureAndSaveToAlbum ()
	{
		string picture = "Screenshot" + (album.Count + 1) + ".png";
		album.Add (picture);
		CaptureAndSaveEventListener.onSuccess?.Invoke (picture);
	}
}

public static class CaptureAndSaveEventListener
{
	public static Action<string> onError, onSuccess;
}
