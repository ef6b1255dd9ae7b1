/*
 * Only in the editor, pressing P renders this object's camera once into an off-screen texture of
 * m_width by m_height. The image is saved as a PNG in a Screenshots folder under the project's
 * data path.
 */
using UnityEngine;
using System;
using System.IO;

public class Screenshot : MonoBehaviour
{
	private bool m_takeShot;
	public  int  m_width = 1900;
	public  int  m_height = 1200;


	void Update ()
	{
		if (Application.isEditor)
		{
			m_takeShot = Input.GetKeyDown(KeyCode.P);
		}
	}

	/// <summary>
	/// Runs in LateUpdate, after the Update that sets the flag. The camera target and the active
	/// render texture are set back to null before the temporary textures are destroyed.
	/// </summary>
	void LateUpdate ()
	{
		if (m_takeShot)
		{
			RenderTexture rt = new RenderTexture (m_width, m_height, 24);
			GetComponent<Camera> ().targetTexture = rt;
			Texture2D screenshot = new Texture2D (m_width, m_height, TextureFormat.RGB24, false);
			GetComponent<Camera> ().Render ();
			RenderTexture.active = rt;
			screenshot.ReadPixels (new Rect (0, 0, m_width, m_height), 0, 0);
			GetComponent<Camera> ().targetTexture = null;
			RenderTexture.active = null;
			Destroy (rt);
			byte[] bytes = screenshot.EncodeToPNG ();
			Destroy (screenshot);
			string filename = ScreenShotName (m_width, m_height);
			Directory.CreateDirectory (Path.GetDirectoryName (filename));
			System.IO.File.WriteAllBytes (filename, bytes);
			Debug.Log (string.Format ("Saved screenshot to: {0}", filename));
		}
	}

	static string ScreenShotName (int width, int height)
	{
		// The timestamp only goes down to seconds, so two shots of the same size in the same
		// second write to the same file.
		return string.Format ("{0}/Screenshots/screen_{1}x{2}_{3}.png", 
		                      Application.dataPath, 
		                      width, height, 
		                      System.DateTime.Now.ToString ("yyyy-MM-dd_HH-mm-ss"));
	}
}
