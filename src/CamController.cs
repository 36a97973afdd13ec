using UnityEngine;

public class CamController : MonoBehaviour
{
	public float FrameTime;
	public Texture2D ImageTest;
	public Rect ImageRect;
	public Camera hiddenCamera;
	
	/// <summary>
	/// Field initialisers read Screen at construction, so the capture rect keeps that size even if
	/// the screen is later resized.
	/// </summary>
	int ButtonWidth = Screen.width / 8;
	int ButtonHeight = Screen.height / 4 - 30;
	
	public void Awake ()
	{
		// set the pixels
		ImageRect = new Rect(0, 0, (ButtonWidth * 2) - 30, Screen.height - (145 + ButtonHeight));
		ImageTest = new Texture2D((int)ImageRect.width, (int)ImageRect.height, TextureFormat.ARGB32, false);
		
		// get the camera
		hiddenCamera = gameObject.GetComponent<Camera>();
	}
	
	
	public void Update()
	{
		 // The camera viewport is reset every frame to the same rect that OnPostRender reads back.
		 camera.pixelRect = new Rect(0, 0, (ButtonWidth * 2) - 30, Screen.height - (145 + ButtonHeight));
	}
		
	public void OnPostRender ()
	{
		// Get how long the last frame was
		FrameTime += Time.deltaTime;
		
		// Record a frame at every 0.1 seconds
		if (FrameTime >= 0.1f)
		{
			FrameTime = 0;
			
			// copy the image
			ImageTest.ReadPixels(ImageRect, 0, 0, false);
			
			// apply it
			ImageTest.Apply();
		}
	}
	
}
