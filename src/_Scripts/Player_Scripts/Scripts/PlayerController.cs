using UnityEngine;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// busyState needs at least four entries, because the Decrease methods index 0 to 3 every frame: 0
/// eating, 1 sleeping, 2 toileting, 3 happiness.
/// </summary>
public class PlayerController : MonoBehaviour {

	public CameraManager cManager;

	private CharacterController charController;
	private Vector3 moveDir;
	private Vector3 camPos;
	private Animator anim;
	[HideInInspector]
	public PlayerInit pInit;
	public bool[] busyState;

	private bool canMove;

	private Fridge myFridge;
	private Toilet myToilet;
	private Bed myBed;
	private float moveSpeed;
	private Wardrobe wardrobe;

	void Start () {
		// Getting components
		charController = GetComponent<CharacterController>();
		canMove = true;
		anim = GetComponent<Animator>();
		pInit = GetComponent<PlayerInit>();

		// Player move speed set
		moveSpeed = 3f;

		// Runs once after 1 s to lift the player off a bed or toilet it spawned inside.
		StartCoroutine("CheckStack", 1f);
	} // End of Start Func

	void Update () {
		// Moving player 
		if (canMove) { // Allow to move
			Move();
			// Move() applies no gravity, so SimpleMove adds it each frame to keep the player
			// grounded.
			charController.SimpleMove(Vector3.down * 1f);
		}

		DecreaseFood();
		DecreaseSleep();
		DecreaseToilet();
		DecreaseHappiness();

		// Escape ends only the first active activity, checked in the order eating, sleeping,
		// toileting.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (busyState[0]) { // stop eating
				StartCoroutine("StopEating", 0);
			}
			else if (busyState[1]) { // Stop Sleeping
				StartCoroutine("StopSleeping", 0);
			}
			else if (busyState[2]) { // Stop Toileting
				StartCoroutine("StopToileting", 0);
			}
		}
		
	} // End of Update Func

	private void Move() { // Move player method
		float _moveX = CrossPlatformInputManager.GetAxis("Horizontal");
		float _moveZ = CrossPlatformInputManager.GetAxis("Vertical");

		moveDir = new Vector3(_moveX, 0f, _moveZ);

		// Changing transform rotation
		if (moveDir != Vector3.zero) {
			Quaternion newDir = Quaternion.LookRotation(moveDir * 1f);
			// At 60 fps the step is about 0.27 per frame, so the turn eases in over a few frames.
			transform.rotation = Quaternion.Slerp(transform.rotation, newDir, Time.deltaTime * 16f);

			 // Move the player 
			charController.Move(moveDir.normalized * Time.deltaTime * moveSpeed);

			// Player run animation 
			anim.SetBool("isMoving", true);
		}

		else {
			// Player idle animation
			anim.SetBool("isMoving", false);
		}
	} // End of Move Method

	/* Decreasing parameters */
	private void DecreaseFood() { // Decrease Food
		// Idle decay of 0.3 per second takes food from 100 to 0 in about 333 s. Sleep takes about
		// 667 s, toilet 250 s and happiness 500 s.
		if (!busyState[0]) { // Not busy state
			pInit.foodParam -= 0.3f * Time.deltaTime;
			pInit.foodParam = Mathf.Clamp(pInit.foodParam, 0, 100);
			// fillAmount expects 0 to 1, so the 0 to 100 value is scaled by 0.01.
			pInit.hud.guiImages[1].fillAmount = pInit.foodParam * 0.01f;
		}
		else { // Busy state
			// add food parameters
			pInit.foodParam += (myFridge.usageSpeed * Time.deltaTime);
			pInit.foodParam = Mathf.Clamp(pInit.foodParam, 0, 100);
			pInit.hud.guiImages[1].fillAmount = pInit.foodParam * 0.01f;

			// Once full, eating ends after 0.2 s. This check repeats every frame until that
			// coroutine clears the busy flag.
			if (pInit.foodParam >= 100f) {
				StartCoroutine("StopEating", 0.2f);
			}

			// Saved only while refilling, so idle decay is not written to PlayerPrefs here.
			PlayerPrefs.SetFloat("FoodParam", pInit.foodParam);
		}
	} // End of Decrease and Add food method

	private void DecreaseSleep() { // Decrease Sleep
		if (!busyState[1]) { // Not busy state
			pInit.sleepParam -= 0.15f * Time.deltaTime; // Decreasing sleepParam
			pInit.sleepParam = Mathf.Clamp(pInit.sleepParam, 0, 100);
			pInit.hud.guiImages[2].fillAmount = pInit.sleepParam * 0.01f; // Setting amount to image
		}
		else { // Busy state
			// add sleep parameters
			pInit.sleepParam += (myBed.usageSpeed * Time.deltaTime);
			pInit.sleepParam = Mathf.Clamp(pInit.sleepParam, 0, 100);
			pInit.hud.guiImages[2].fillAmount = pInit.sleepParam * 0.01f;

			if (pInit.sleepParam >= 100f) {
				StartCoroutine("StopSleeping", 0.2f);
			}

			PlayerPrefs.SetFloat("SleepParam", pInit.sleepParam);
		}
	} // End of decrease and add sleep method

	private void DecreaseToilet() { // Decrease Toilet
		if (!busyState[2]) { // Not busy state
			pInit.toiletParam -= 0.4f * Time.deltaTime; // Decreasing toiletParam
			pInit.toiletParam = Mathf.Clamp(pInit.toiletParam, 0, 100);
			pInit.hud.guiImages[3].fillAmount = pInit.toiletParam * 0.01f; // Setting amount to image
		}
		else { // Busy state
			// add toilet parameters
			pInit.toiletParam += (myToilet.usageSpeed * Time.deltaTime);
			pInit.toiletParam = Mathf.Clamp(pInit.toiletParam, 0, 100);
			pInit.hud.guiImages[3].fillAmount = pInit.toiletParam * 0.01f;

			if (pInit.toiletParam >= 100f) {
				StartCoroutine("StopToileting", 0.2f);
			}

			PlayerPrefs.SetFloat("ToiletParam", pInit.toiletParam);
		}
	} // End of decrease and add toilet method

	private void DecreaseHappiness() { // Decrease Happiness
		if (!busyState[3]) { // Not busy state
			pInit.happinessParam -= 0.2f * Time.deltaTime; // Decreasing happinessParam
			pInit.happinessParam = Mathf.Clamp(pInit.happinessParam, 0, 100);
			pInit.hud.guiImages[4].fillAmount = pInit.happinessParam * 0.01f; // Setting amount to image
		}
		else { // Busy state
			// add happiness parameters
			pInit.happinessParam += (4 * Time.deltaTime);
			pInit.happinessParam = Mathf.Clamp(pInit.happinessParam, 0, 100);
			pInit.hud.guiImages[4].fillAmount = pInit.happinessParam * 0.01f;
		}
	} // End of decrease and add happiness method

	/* Using different props */
	public void Use() {
		// Collecting props around player
		Collider[] props = Physics.OverlapSphere(transform.position, 0.7f);
		// Every tagged or named collider within 0.7 units is handled, so two props in range can
		// both react.
		Transform tempTransform;

		foreach (Collider c in props) {
			tempTransform = c.transform; // Getting transform

			if (tempTransform.tag == "Bed") { // Prop is bed
				if (!busyState[1]) { // Player is not busy
					canMove = false;
					myBed = tempTransform.GetComponentInChildren<Bed>();

					StartCoroutine("StartSleeping", 0.2f);

					// Shows an ad once the saved counter reaches 7, then resets the counter to 0.
					int interCount = PlayerPrefs.GetInt("InterstitialCounter");
					if (interCount >= 7) { // Activate ad
						GoogleMobileAd.ShowInterstitialAd();
						PlayerPrefs.SetInt("InterstitialCounter", 0);
					}
				}
				else { // Stop sleeping
					StartCoroutine("StopSleeping", 0);
				}
			} // End of bed using

			else if (tempTransform.tag == "Fridge") { // Prop is fridge
				if (!busyState[0]) { // Player is not busy
					canMove = false;
					myFridge = tempTransform.GetComponentInChildren<Fridge>();

					// Bringing player front off the fridge
					transform.position = myFridge.fridgeEnter.transform.position;
					transform.rotation = myFridge.fridgeEnter.transform.rotation;

					myFridge.Open(); // Opening fridge door
					anim.SetBool("Using", true);

					StartCoroutine("StartEating", 0.4f); // Start eating

					int interCount = PlayerPrefs.GetInt("InterstitialCounter");
					if (interCount >= 7) { // Activate ad
						GoogleMobileAd.ShowInterstitialAd();
						PlayerPrefs.SetInt("InterstitialCounter", 0);
					}
				}
				else { // Stop eating
					StartCoroutine("StopEating", 0);
				}
			} // End of fridge using 

			else if (tempTransform.tag == "Toilet") { // Prop is toilet
				if (!busyState[2]) { // Player is not busy
					canMove = false;
					myToilet = tempTransform.GetComponentInChildren<Toilet>();

					StartCoroutine("StartToileting", 0.2f);

					int interCount = PlayerPrefs.GetInt("InterstitialCounter");
					if (interCount >= 7) { // Activate ad
						GoogleMobileAd.ShowInterstitialAd();
						PlayerPrefs.SetInt("InterstitialCounter", 0);
					}
				}
				else { // Stop toileting
					StartCoroutine("StopToileting", 0);
				}
			} // End of toilet using 

			else if (tempTransform.tag == "Wardrobe") { // Using Wardrobe
				cManager.camPosition = 1; // Changing camera view
				pInit.hud.windows[0].SetActive(false);
				pInit.hud.windows[3].SetActive(true);

				wardrobe = tempTransform.GetComponent<Wardrobe>();
				// The wardrobe gets the player's init and mesh before it opens, because it changes
				// them.
				wardrobe.pInit = this.pInit;
				wardrobe.SMR = this.pInit.playerMesh;

				wardrobe.OpenWardrobe();

				pInit.hud.CloseAds();
			}

			else if (tempTransform.name == "Globe") { // Globe - show online minigames
				pInit.hud.ShowOnLineMinigames();
				pInit.hud.onlineMinigamesWindow = true;
				pInit.hud.CloseAds();
			}

			else if (tempTransform.name == "TV_Model") { // TV - show minigames
				// Show minigames window on the TV
				pInit.hud.ShowMinigames();
				pInit.hud.minigamesWindow = true;
				pInit.hud.CloseAds();
			}

		} // End of foreach
	} // End of using props function

	/// <summary>
	/// Started by name with one argument, waitTime. Until it elapses, food keeps decaying and the
	/// player stays frozen.
	/// </summary>
	private IEnumerator StartEating(float waitTime) { // Start eating ienumerator
		yield return new WaitForSeconds(waitTime);
		busyState[0] = true;

		anim.SetBool("Using", false);
		anim.SetBool("Eating", true);

		pInit.hud.menuButton.SetActive(false);
	} // End of start eating func

	private IEnumerator StopEating(float waitTime) { // Stop eating ienumerator
		yield return new WaitForSeconds(waitTime);
		anim.SetBool("Eating", false);
		busyState[0] = false;
		// Needs myFridge, which every path reaching this has already set.
		myFridge.Close();
		canMove = true;

		pInit.hud.menuButton.SetActive(true);
	} // End of Stop eating func

	private IEnumerator StartSleeping(float waitTime) { // Start sleeping ienumerator
		yield return new WaitForSeconds(waitTime);
		// Changing state
		busyState[1] = true;
		anim.SetBool("Sleeping", true);

		// Changing position
		transform.position = myBed.sleepPlace.position;
		transform.rotation = myBed.sleepPlace.rotation;

		pInit.hud.menuButton.SetActive(false);
	} // End of start sleep func

	private IEnumerator StopSleeping(float waitTime) { // Stop sleeping ienumerator
		yield return new WaitForSeconds(waitTime);
		// Exit state
		busyState[1] = false;
		anim.SetBool("Sleeping", false);

		// Exit position
		transform.position = myBed.exitPlace.position;
		transform.rotation = myBed.exitPlace.rotation;

		// Canmove true
		canMove = true;

		pInit.hud.menuButton.SetActive(true);
	} // End of stop sleep func

	private IEnumerator StartToileting(float waitTime) { // Start toileting ienumerator
		yield return new WaitForSeconds(waitTime);
		// Changing state
		busyState[2] = true;
		anim.SetBool("Toileting", true);

		// Changing position
		transform.position = myToilet.sitPlace.position;
		transform.rotation = myToilet.sitPlace.rotation;

		pInit.hud.menuButton.SetActive(false);
	} // End of start toileting func

	private IEnumerator StopToileting(float waitTime) { // Stop toileting ienumerator
		yield return new WaitForSeconds(waitTime);
		// Exit state
		busyState[2] = false;
		anim.SetBool("Toileting", false);

		// Exit position
		transform.position = myToilet.exitPlace.position;
		transform.rotation = myToilet.exitPlace.rotation;

		// Canmove true
		canMove = true;

		pInit.hud.menuButton.SetActive(true);
	} // End of stop toileting func

	private IEnumerator CheckStack (float waitTime) { // Checks stack 
		yield return new WaitForSeconds(waitTime);
		// Collecting props around player
		DoStack(transform.position, 0.7f);
	} // End of check stack

	/// <summary>
	/// Moves the player to the world point (0, 0.2, 0) rather than nudging it from where it stands.
	/// </summary>
	private void DoStack(Vector3 position, float range) { // Player stack avoidance
		// Collecting props around player
		Collider[] props = Physics.OverlapSphere(position, range);
		Transform tempTransform;
		
		foreach (Collider c in props) {
			tempTransform = c.transform; // Getting transform
			
			if (tempTransform.tag == "Bed" || tempTransform.tag == "Toilet") { // There is bed or toilet
				// Bringing player above the ground
				transform.position = new Vector3(0f, 0.2f, 0f);
			}
		}

	} // End of player stack avoidance

	/// <summary>
	/// Pushes non-kinematic rigidbodies sideways. The velocity is replaced, not added, so each hit
	/// sets it to 1.5 times the horizontal move direction.
	/// </summary>
	private void OnControllerColliderHit(ControllerColliderHit hit) {
		Rigidbody body = hit.collider.attachedRigidbody;

		// no rigidbody
		if (body == null || body.isKinematic)
			return;

		// We dont want to push objects below us
		if (hit.moveDirection.y < -0.3f)
			return;

		// Calculate push direction from move direction,
		// we only push objects to the sides never up and down
		Vector3 pushDir = new Vector3 (hit.moveDirection.x, 0, hit.moveDirection.z);

		// Apply the push
		body.velocity = pushDir * 1.5f;
	} // End of OnController Hit

} // End of Player Controller
