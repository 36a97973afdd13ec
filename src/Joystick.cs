using UnityEngine;

/// <summary>
/// On-screen stick. position is the offset of a touch held on its GUITexture from the texture's
/// centre, -1 to 1 on each axis, and zero once the touch is released.
/// </summary>
public class Joystick : MonoBehaviour
{
	public Vector2 position;
	public Boundary boundary = new Boundary();
	
	private GUITexture gui;
	
	void Start()
	{
		gui = GetComponent<GUITexture>();
		// Bounds run from the centre to the edges of the texture.
		boundary.min = new Vector2(-gui.pixelInset.width / 2, -gui.pixelInset.height / 2);
		boundary.max = new Vector2(gui.pixelInset.width / 2, gui.pixelInset.height / 2);
	}
	
	void Update()
	{
		position = Vector2.zero;
		for(int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled || !gui.HitTest(touch.position))
				continue;
			Rect r = gui.pixelInset;
			Vector2 offset = touch.position - new Vector2(transform.position.x * Screen.width + r.x + r.width / 2, transform.position.y * Screen.height + r.y + r.height / 2);
			position = new Vector2(Mathf.Clamp(offset.x, boundary.min.x, boundary.max.x) / boundary.max.x, Mathf.Clamp(offset.y, boundary.min.y, boundary.max.y) / boundary.max.y);
		}
	}
	
	/// <summary>
	/// Stops the stick and centres it.
	/// </summary>
	public void Disable()
	{
		position = Vector2.zero;
		enabled = false;
	}
}
