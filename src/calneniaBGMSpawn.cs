using UnityEngine;

public class calneniaBGMSpawn : MonoBehaviour {

    public GameObject bgmObj;

    // Use this for initialization
    void Start() {

        //全シーンに一度BGMを呼んだらあとは呼ばない
        if (null == GameObject.Find("_BGM(Clone)"))
        {
            GameObject obj = Instantiate(bgmObj) as GameObject;
            // Kept across scene loads, so later scenes find it and do not spawn it again.
            DontDestroyOnLoad(obj);
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
