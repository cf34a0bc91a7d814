/*
 * After delayTime seconds, sets obj active or inactive according to setFlag, which turns it on by
 * default.
 */
using UnityEngine;
using System.Collections;

public class calneniaDelayActive : MonoBehaviour {

    public float delayTime;
    public GameObject obj;
    public bool setFlag=true;

	void Start () {
        StartCoroutine(DelayActive());
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    IEnumerator DelayActive()
    {
        yield return new WaitForSeconds(delayTime);
        obj.SetActive(setFlag);
    }

}
