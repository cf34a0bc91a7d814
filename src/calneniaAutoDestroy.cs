/*
 * Destroys its whole game object destroyTime seconds after it starts, measured in scaled time.
 */
using UnityEngine;
using System.Collections;

public class calneniaAutoDestroy : MonoBehaviour {

    public float destroyTime;
	
	void Start () {
        StartCoroutine("doDestroy");
	}

    IEnumerator doDestroy() 
    {
        yield return new WaitForSeconds(destroyTime);

        Destroy(gameObject);
    }
}
