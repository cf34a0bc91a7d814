/*
 * Parents a networked name label under the object named UIPlRankRoot, links it to the player
 * object that matches its Photon owner id, and follows that player's y position in LateUpdate. The
 * owning client waits one second, then sends its saved name to all clients through an RPC whose
 * name is built from the owner id. Each of the four handlers updates the label and the player only
 * when the linked object has the matching name.
 */
using UnityEngine;
using System.Collections;

public class PlayerNameLabel : Photon.MonoBehaviour {

    GameObject player;
    UILabel myLabel;
    bool moveOk = false;


    void Start()
    {
        transform.parent = GameObject.Find("UIPlRankRoot").transform;

        // Owner id 2 looks up the object named player2 and shows 2P until a name arrives.
        SetPlayer(GameObject.Find("player" + photonView.ownerId.ToString()), photonView.ownerId.ToString() + "P");
    }

    void LateUpdate()
    {
        if (moveOk)
        {
            if (player == null)
            {
                // The label removes itself once the player object it follows is gone.
                Destroy(gameObject);
                return;
            }
            transform.localPosition = new Vector3(0, player.transform.position.y, transform.localPosition.z);
        }
    }

    public void SetPlayer(GameObject playerObj,string name)
    {
        myLabel = gameObject.GetComponent<UILabel>();

        player = playerObj;

        myLabel.text = name;

        // Only the owning client sends its name, and it sees its own label in green.
        if (photonView.isMine)
        {
            myLabel.color = new Color( 0f,1f,0f);
            StartCoroutine(SetPlayerName());
        }
        moveOk = true;
    }

    IEnumerator SetPlayerName()
    {
        yield return new WaitForSeconds(1.0f);
        // Owner id 3 calls Player3Name on every client with the stored name, or PLAYER if none is
        // saved.
        photonView.RPC("Player" + photonView.ownerId.ToString() + "Name", PhotonTargets.All, PlayerPrefs.GetString("playerName", "PLAYER"));
        Debug.Log("photonView.ownerId.ToString():" + photonView.ownerId.ToString());
    }

    [RPC]
    void Player1Name(string name)
    {
        if (player.name == "player1")
        {
            myLabel.text = name;
            player.GetComponent<CalneniaPlayerControl>().SetPlayerName(name);
        }
        Debug.Log("Player0Name");
    }

    [RPC]
    void Player2Name(string name)
    {
        if (player.name == "player2")
        {
            myLabel.text = name;
            player.GetComponent<CalneniaPlayerControl>().SetPlayerName(name);
        }
        Debug.Log("Player1Name");
    }

    [RPC]
    void Player3Name(string name)
    {
        if (player.name == "player3")
        {
            myLabel.text = name;
            player.GetComponent<CalneniaPlayerControl>().SetPlayerName(name);
        }
        Debug.Log("Player2Name");
    }

    [RPC]
    void Player4Name(string name)
    {
        if (player.name == "player4")
        {
            myLabel.text = name;
            player.GetComponent<CalneniaPlayerControl>().SetPlayerName(name);
        }
        Debug.Log("Player3Name");
    }
}
