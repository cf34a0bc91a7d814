using UnityEngine;

public class NextAnimPlay : MonoBehaviour {

	public string[] nextAnim;
	
	void Start () {
		
		foreach (string i in nextAnim)
		{
			// Each clip waits for the earlier ones to finish, so the array order is the play
			// order.
			animation.PlayQueued(i, QueueMode.CompleteOthers);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
