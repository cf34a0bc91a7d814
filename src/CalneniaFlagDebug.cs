/*
 * When debugMode is on, draws two buttons on the bottom-left third of the screen that set every
 * PlayerPrefs key in saveData to 1 or 0.
 */
using UnityEngine;

public class CalneniaFlagDebug : MonoBehaviour {
	
	public bool debugMode = false;
	
	public string[] saveData;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI()
	{
		if (debugMode)
		{
		    float wide = Screen.width;
		    float hight = Screen.height;
			// Each button is 100 pixels tall, and the two are stacked up from the bottom edge.
			if (GUI.Button(new Rect(0, hight - 100, wide/3, 100), "FULL OPEN"))
			{
				foreach(var save in saveData)
				{
					PlayerPrefs.SetInt(save,1);
				}
			}
			
			if (GUI.Button(new Rect(0, hight - 200, wide/3, 100), "FULL CLOSE"))
			{
				foreach(var save in saveData)
				{
					PlayerPrefs.SetInt(save,0);
				}
			}
		}
	}
}
