/*
 * Moves a spawned ball along world +Z at flySpeed while spinning it, and keeps a blob shadow at
 * the point where a forward raycast hits. Any trigger contact destroys the ball.
 */
using UnityEngine;

public class Minigame_01_Ball : MonoBehaviour {
	public float flySpeed;
	public GameObject blobShadow;
	
	void Update ()
	{
		RaycastHit hit;
		if (Physics.Raycast(transform.position, Vector3.forward, out hit))
		{
			blobShadow.transform.position = new Vector3(hit.point.x, hit.point.y, hit.point.z-0.2f);
			blobShadow.transform.rotation = Quaternion.identity;
		}
		transform.Translate(Vector3.forward*flySpeed*Time.deltaTime,Space.World);
		// The spin rate grows with speed: at flySpeed 16 the ball turns (270 + 16) = 286 degrees
		// per second around the world Y axis.
		transform.Rotate(0,(270f+flySpeed)*Time.deltaTime,0,Space.World);
	}
	
	/// <summary>
	/// This method is called by name through SendMessage from the shooter. It renames the clone to
	/// "Ball" and sets its speed.
	/// </summary>
	void FlySpeed(float speed)
	{
		name = "Ball";
		flySpeed = speed;
	}
	
	void OnTriggerEnter(Collider other)
	{
		Destroy(gameObject);
	}
}
