/*
 * On click, or when NextScene is called, waits delayTime seconds and then loads sceneName.
 */
using UnityEngine;
using System.Collections;

public class UINextScene : MonoBehaviour {
    public float delayTime;
    public string sceneName;

	public void NextScene () {

        StartCoroutine("goNextScene");
		
	}

    IEnumerator goNextScene()
    {
        Debug.Log("Goto1");
        // The wait uses scaled game time, so a timeScale of 0 holds the load back.
        yield return new WaitForSeconds(delayTime);
        Debug.Log("Goto2");
        Application.LoadLevel(sceneName);
    }

    void OnClick()
    {
        NextScene();
    }
}
