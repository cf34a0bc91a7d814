using UnityEngine;

public class UIInputLabelButton : MonoBehaviour {
    UILabel label;

    // Use this for initialization
    void Start () {
        label = gameObject.GetComponent<UILabel>();

        // Shows the saved name, or "PLAYER" when none is saved, the same default the network label
        // sends.
        label.text = PlayerPrefs.GetString("playerName", "PLAYER");
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Saves whatever text the label holds at the time of the call.
    /// </summary>
    public void InputName()
    {
        PlayerPrefs.SetString("playerName", label.text);
    }
}
