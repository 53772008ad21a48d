/*
 * Moves the player with a CharacterController. While grounded, the horizontal and vertical axes
 * are turned into a local-space velocity scaled by speed, and the Jump button or an upward touch
 * swipe sets the vertical speed. Gravity is applied every frame, grounded or not.
 */
using UnityEngine;

public class Minigame_05_Player : MonoBehaviour {
	public float minSwipeDistY;
	public float minSwipeDistX;
	
	private Vector2 startPos;
	
	private CharacterController charController;
	private Vector3 moveDir;
	public float speed;
	private Animator anim;
	
	public float jumpSpeed;
	public float gravity;
    private Vector3 moveDirection = Vector3.zero;
	public AudioClip[] sounds;
	
	public GameObject[] stars;
	
	void Start(){
		charController = GetComponent<CharacterController>();
		anim = GetComponent<Animator>();
		// These assignments replace whatever values were set in the Inspector.
		speed = 6;
		jumpSpeed = 4.7f;
		gravity = 10;
	}
	
    void Update() {
        if (charController.isGrounded) {
			anim.SetBool("JumpUp",false);
			
			// The direction is only rebuilt on the ground, so a jump keeps its horizontal velocity
			// until landing.
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
            if (Input.GetButton ("Jump"))
            {
				anim.SetBool("JumpUp",true);
                moveDirection.y = jumpSpeed;
            }
			
			if(Input.touchCount > 0){
				Touch touch = Input.touches[0];
		
				switch(touch.phase){
				case TouchPhase.Began:
					startPos = touch.position;
				break;
				
				case TouchPhase.Ended:
			
					float distY = (new Vector3(0 , touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;
				
					// Only an upward swipe longer than minSwipeDistY acts, as a jump; downward and
					// sideways swipes do nothing.
					if(distY > minSwipeDistY){
						float directionY = Mathf.Sign(touch.position.y - startPos.y);
					
						if(directionY > 0){
							anim.SetBool("JumpUp",true);
							moveDirection.y = jumpSpeed;
						}
						else if (directionY < 0){
					
						}
					
					}
				
					float distX = (new Vector3(touch.position.x , 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
				
					if(distX > minSwipeDistX){
						float directionX = Mathf.Sign(touch.position.x - startPos.x);
						
						if(directionX > 0){
							
						}
						else if (directionX < 0){
					
						}
					
					}
				
				break;	
	
				}
			}
        }
        // With jumpSpeed 4.7 and gravity 10, the upward speed reaches zero about 0.47 s after
        // leaving the ground.
        moveDirection.y -= gravity * Time.deltaTime;
        charController.Move(moveDirection * Time.deltaTime);
    }
}
