/*
 * Shows the PlayerPrefs integer under saveData on this object's UILabel, or 0 if the key is
 * absent.
 */
using UnityEngine;

public class UILabelPrefs : MonoBehaviour {

    //ラベルに設定するセーブデータ
    public string saveData;
	
    private UILabel label;
	

	void Start () {

        label = gameObject.GetComponent("UILabel") as UILabel;

        Reset();
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Relies on Start having fetched label first.
    /// </summary>
    public void Reset()
    {
        //ラベルにセーブデータをセットする
        label.text =  PlayerPrefs.GetInt(saveData, 0).ToString();
    }
}
