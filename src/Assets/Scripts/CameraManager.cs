/*
 * Eases the camera each frame toward a pose picked by camPosition: behind and above the player, a
 * close view of the player, or a fixed view beside one of three room slots. Start first places it
 * at a fixed spot for a new game, or else at the position saved under the CamPosX/Y/Z keys.
 * LateUpdate then moves it after objects have moved that frame.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour {

	//Camera Following Variables
	public int camPosition; //0 = Player, 1 = Character Zoom, 4 = Fridge, 5 = Bed, 6 = Toilet
	private Vector3 camPos;

	//Camera Follow Instances
	public Transform playerTarget;
	public Transform fridgeSlot;
	public Transform bedSlot;
	public Transform toiletSlot;
	/// <summary>
	/// Holds the NewGame preference. A value of 1 skips the saved CamPos values and uses a fixed
	/// starting point.
	/// </summary>
	int newGame;
	// Use this for initialization
	void Start () {
		newGame = PlayerPrefs.GetInt ("NewGame");
		if (newGame == 1) {
			transform.position = new Vector3 (0, 6, -12);
		} else {
			transform.position = new Vector3 (PlayerPrefs.GetFloat ("CamPosX"), PlayerPrefs.GetFloat ("CamPosY"), PlayerPrefs.GetFloat ("CamPosZ"));
		}
	}

	void LateUpdate () {
		if (playerTarget != null)
		{ 
			if(camPosition == 0){ //Player interaction 0 Default Cam

			camPos = new Vector3(playerTarget.position.x, playerTarget.position.y + 7, playerTarget.position.z - 6);

			// The Lerp fraction is deltaTime*4. At 60 fps that is about 0.067, so the camera
			// closes roughly 6.7% of the remaining gap each frame and slows as it nears camPos.
			transform.position = Vector3.Lerp(transform.position, camPos, Time.deltaTime * 4);
			
			transform.rotation = Quaternion.Euler(45,0,0);

			}else if(camPosition == 1){// Character Zoom 1

			camPos = new Vector3(playerTarget.position.x + 0.05f, playerTarget.position.y + 0.8f, playerTarget.position.z - 2);
			
			transform.position = Vector3.Lerp(transform.position, camPos, Time.deltaTime * 4);

			transform.rotation = Quaternion.Euler(0, -20,0);
			// Turns the player toward the camera's position projected onto y = 0.
			playerTarget.LookAt(new Vector3(transform.position.x, 0, transform.position.z));
			}else if(camPosition == 4){ // Fridge 4

			// Modes 4 to 6 read their slot transform, so it must be assigned first. Any
			// camPosition other than 0, 1, 4, 5 or 6 leaves the camera where it is.
			camPos = new Vector3(fridgeSlot.position.x + 3, fridgeSlot.position.y + 2.2f, fridgeSlot.position.z + 1.5f);
			
			transform.position = Vector3.Lerp(transform.position, camPos, Time.deltaTime * 4);

			transform.rotation = Quaternion.Euler(10, -140, 0);
			}else if(camPosition == 5){// Bed Zoom 5

			camPos = new Vector3(bedSlot.position.x + 2.5f, bedSlot.position.y + 2.2f, bedSlot.position.z - 1.5f);
			
			transform.position = Vector3.Lerp(transform.position, camPos, Time.deltaTime * 4);
			
			transform.rotation = Quaternion.Euler(20, -75, 0);
			}
			else if(camPosition == 6){// Toilet Zoom 6
			camPos = new Vector3(toiletSlot.position.x - 2.5f, toiletSlot.position.y + 2.2f, toiletSlot.position.z - 1.5f);
			
			transform.position = Vector3.Lerp(transform.position, camPos, Time.deltaTime * 4);
			
			transform.rotation = Quaternion.Euler(20, 55, 0);
			}
		}
	}
}
