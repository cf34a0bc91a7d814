/*
 * Writes the frame rate, averaged over each half-second of real time, to the attached GUIText.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour {
	const float INTERVAL = 0.5f;
	private float _oldTime;
	private int _frame;
	private float _frameRate;
	
	void Start()
	{
	    _oldTime = Time.realtimeSinceStartup;
	}
	
	void Update()
	{
	    _frame++;
	    var seconds = Time.realtimeSinceStartup - _oldTime;
		if(seconds >= INTERVAL){
		    // 31 frames in 0.52 s gives about 59.6.
		    _frameRate = _frame / seconds;
			guiText.text =_frameRate.ToString();
			_oldTime = Time.realtimeSinceStartup;
			_frame = 0;
		}
	}
}
