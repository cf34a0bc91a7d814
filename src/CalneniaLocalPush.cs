/*
 * Holds two message strings and an integer wait time, with no behaviour.
 */
using UnityEngine;

public class CalneniaLocalPush : MonoBehaviour {

	public string jpMessage;
	public string enMessage;
	public int waitTime;

}
