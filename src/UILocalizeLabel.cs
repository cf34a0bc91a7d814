/*
 * At start, sets this object's UILabel to enText or jpText, chosen by the flag from the
 * CalneniaLocalizeRoot component on the object named CalneniaLocalizeRoot.
 */
using UnityEngine;

public class UILocalizeLabel : MonoBehaviour {

    private CalneniaLocalizeRoot root;
    private UILabel myLabel;

    /// <summary>
    /// Values set in the inspector replace these defaults, and the text uses literal line breaks
    /// for layout.
    /// </summary>
    public string jpText = "魔物たちよ　殺されすぎるとは何事だ\n\nまあいくらでも再生してやるがな\n\n\n\nただし無料とは言えぬ　戒めの代わりに\n\n財産の半分を納めてもらおう";
    public string enText = "Oh, Monsters, It's everything is too death. Although I'll revive plenty well. However, not to be said to be “free”. We'll have our pay half of the property instead of the commandments.";

	// Use this for initialization
	void Start () {

        //ローカライズのルートを取得
        root = GameObject.Find("CalneniaLocalizeRoot").GetComponent<CalneniaLocalizeRoot>();

        //ルートのローカライズ情報を取得
        bool lang = root.GetLocalize();

        myLabel = gameObject.GetComponent<UILabel>();

        if (lang)
        {
            myLabel.text = enText;
        }
        else
        {
            myLabel.text = jpText;
        }

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
