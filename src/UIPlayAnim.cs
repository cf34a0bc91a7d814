using UnityEngine;

public class UIPlayAnim : MonoBehaviour {

    public GameObject obj;
    public string animationName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PlayAnim()
    {
        obj.animation.Play(animationName);
    }

    void OnClick()
    {
        // Does the same as PlayAnim; obj must have an Animation component.
        obj.animation.Play(animationName);
    }
}
