/*
 * Moves a floor back and forth along its local x axis between minX and maxX. The sign of speed at
 * start picks the first direction.
 */
using UnityEngine;

public class MoveFloor : MonoBehaviour {
	
	public float maxX;
	public float minX;
	public float speed;

	private bool isRight = true;

	void Start () {
		if(speed > 0) {
			isRight = true;
		} else {
			isRight = false;
		}
	}

	void Update () {
		if(isRight) {
			// The check runs before the move, so the floor can pass a limit by one frame's step
			// before it turns back.
			if(transform.localPosition.x > maxX) {
				speed *= -1;
				isRight = false;
			}
		}
		if(!isRight) {
			if(transform.localPosition.x < minX) {
				speed *= -1;
				isRight = true;
			}
		}

		transform.localPosition = new Vector3(transform.localPosition.x + speed*Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
	}
}
