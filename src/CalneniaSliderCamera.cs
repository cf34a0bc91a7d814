using UnityEngine;

public class CalneniaSliderCamera : MonoBehaviour {

	public GameObject mainCamera;
	
	bool isPress;
	
	float startX;
	Vector3 offset;
	
	private float screenAjust = 1.0f;
	
	void OnPress()
	{
		isPress = true;
	}
	
	void OnDrag()
	{
		if (isPress)
		{
			// On the first drag after a press, the start point and the camera angles are recorded.
			startX = Input.mousePosition.x;
			offset = mainCamera.transform.eulerAngles;
			isPress = false;
		}
		
		float m = startX - Input.mousePosition.x;
		
		// Yaw changes by the drag distance divided by the screen scale; dragging left turns the
		// camera.
		mainCamera.transform.eulerAngles = offset + new Vector3(0, m/screenAjust, 0);
	}

	// Use this for initialization
	void Start () {

		// Integer division: a width of 480 gives 2*1=2, and widths under 320 count as 320.
		screenAjust = 2*Mathf.Max(1, Screen.width/320);
	}
}
