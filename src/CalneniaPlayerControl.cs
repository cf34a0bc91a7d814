/*
 * Runs one racer: while moveOK is set, Update sets Z from nowZ + speed, steers X by which half of
 * the screen is held, and picks a speed effect from the fall velocity. Racing starts three seconds
 * after SetMoveTrue and ends once in GoalPlayer, which reports to the matchmaker. The tag switches
 * among Untagged, Player and Power, and that decides whether the damage and goal triggers react.
 */
using UnityEngine;
using System.Collections;

public class CalneniaPlayerControl : Photon.MonoBehaviour {
	public float speed;
	public float plusSpeed;
	public float maxSpeed;
	public float moveSpeed;

	public GameObject spriteObj;
	public Sprite[] playerSprites;
	public GameObject playerCamera;
	public GameObject floorEffect;
	public GameObject[] speedEffect;
	public AudioSource jumpSe;
	public AudioSource goalSe;
	public GameObject youMark;
	public GameObject coinEff;

	float nowZ;
	float nowX;

	public bool moveOK = false;
	bool moveLeft = false;
	bool moveRight = false;
	bool powerUp = false;

	bool isGoal;

	CalneniaRandomMatchmaker matchMaker;
	PhotonView myPhotonView;
	float powerTime = 1;
	string playerName = "PLAYER";

	// Use this for initialization
	void Start () {
		// The name lets GamePlayerLabel find this object; the sprite index is owner ID minus one,
		// wrapping at the sprite count for IDs above it.
		gameObject.name = "player" + photonView.ownerId.ToString ();

		//Sprite変更
		spriteObj.GetComponent<SpriteRenderer> ().sprite = playerSprites[(photonView.ownerId - 1) % playerSprites.Length];
		
		nowX = transform.position.x;

		matchMaker = GameObject.Find ("Scripts").GetComponent<CalneniaRandomMatchmaker>();
		myPhotonView = gameObject.GetComponent<PhotonView> ();

		// Remote copies get no gravity and a kinematic body, so their own physics does not move
		// them, and their you marker is hidden.
		if (!photonView.isMine) {
			youMark.SetActive (false);
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (moveOK) {
				if(powerUp){
					gameObject.transform.position = new Vector3 (nowX, gameObject.transform.position.y, nowZ + speed);

					powerTime -= Time.deltaTime;
					// When the timer runs out, PowerOff keeps the Power tag for one more second
					// before going back to Player; speed is clamped to maxSpeed only outside a
					// power-up.
					if(powerTime < 0){
						powerUp = false;
						StartCoroutine("PowerOff");
					}
				}else{
					gameObject.transform.position = new Vector3 (nowX, gameObject.transform.position.y, nowZ + speed);
					
					if (speed > maxSpeed) {
						speed = maxSpeed;
					}
				}

				//キー操作
				if (Input.GetMouseButton (0)) {
				// Holding on the right half moves right and flips the sprite. Steps are taken per
				// frame and limited to ±4.5.
				if(Input.mousePosition.x > Screen.width/2){
					spriteObj.transform.eulerAngles = new Vector3(0,180,0);
					nowX += moveSpeed;
					if(nowX > 4.5f){
						nowX = 4.5f;
					}
					if(!moveRight){
						moveRight = true;
					}
				}else{
					spriteObj.transform.eulerAngles = new Vector3(0,0,0);
					nowX -= moveSpeed;
					if(nowX < -4.5f){
						nowX = -4.5f;
					}
					if(!moveLeft){
						moveLeft = true;
					}
				}
			}
			if (Input.GetMouseButtonUp (0)) {
				moveLeft = false;
				moveRight = false;
			}

			// Effect tiers by vertical velocity: above -5 none, -5 to -15 the first, -15 to -30
			// the second, below that the third. For example, -20 shows speedEffect[1].
			if(rigidbody.velocity.y > -5){
				speedEffect[0].SetActive(false);
				speedEffect[1].SetActive(false);
				speedEffect[2].SetActive(false);
			}else if(rigidbody.velocity.y > -15){
				speedEffect[0].SetActive(true);
				speedEffect[1].SetActive(false);
				speedEffect[2].SetActive(false);
			}else if(rigidbody.velocity.y > -30){
				speedEffect[0].SetActive(false);
				speedEffect[1].SetActive(true);
				speedEffect[2].SetActive(false);
			}else{
				speedEffect[0].SetActive(false);
				speedEffect[1].SetActive(false);
				speedEffect[2].SetActive(true);
			}
		}
	}

	//点滅したらスタートするよ
	public void SetMoveFalse(){
		Debug.Log ("CalneniaPlayerControl:SetMoveFalse");
		moveOK = false;
		gameObject.tag = "Untagged";
	}

	public void SetMoveTrue(){
		Debug.Log ("CalneniaPlayerControl:SetMoveTrue");
		StartCoroutine (MoveTrue());
	}

	IEnumerator MoveTrue(){
		yield return new WaitForSeconds (3);
		moveOK = true;
		youMark.SetActive (false);
		gameObject.tag = "Player";
	}

	public void PowerUp(){
		powerUp = true;
		powerTime = 5;
		gameObject.tag = "Power";
	}

	IEnumerator PowerOff(){
		yield return new WaitForSeconds (1);
		gameObject.tag = "Player";
	}

	public void PlayerDamage(){
		// Each hit keeps three quarters of the speed, e.g. 8 becomes 6 and then 4.5.
		speed *= 0.75f;
	}

	public void GoalPlayer(){
		// isGoal makes the finish report run only once, even if the goal trigger fires again.
		if (!isGoal) {
			SetMoveFalse();
			speedEffect[0].SetActive(false);
			speedEffect[1].SetActive(false);
			speedEffect[2].SetActive(false);
			goalSe.Play();
			matchMaker.GoalCount(myPhotonView.ownerId,photonView.isMine,playerName);
			isGoal = true;
		}
	}

	public void SetPlayerName(string name){
		playerName = name;
	}

	void OnCollisionEnter(Collision collision){
		// Every contact that isn't a wall plays the landing effect and sound; after the goal it
		// also turns on the coin effect.
		if(collision.gameObject.tag != "wall"){
			Instantiate(floorEffect,transform.position,Quaternion.identity);
			jumpSe.Play();

			if(isGoal){
				coinEff.SetActive(true);
			}
		}
	}
}
