/*
 * Moves a drop straight down while spinning it, keeps its blob shadow on the surface below, and
 * destroys the drop on any trigger contact.
 */
using UnityEngine;

public class Minigame_03_Waterdrop : MonoBehaviour 
{
	public float fallSpeed;
	public GameObject blobShadow;

	// Update is called once per frame
	void Update () 
	{
		RaycastHit hit;
		if (Physics.Raycast(transform.position, Vector3.down, out hit))
		{
			// Lifted 0.1 above the hit point so the shadow sits just over the surface.
			blobShadow.transform.position = new Vector3 (hit.point.x, hit.point.y+0.1f, hit.point.z);
		}
		gameObject.transform.Translate(Vector3.down*fallSpeed*Time.deltaTime);
		gameObject.transform.Rotate(0,90*Time.deltaTime,0);
	}
	
	void FallSpeed(float speed)
	{
		// Renaming the drop to Coin is what lets Minigame_03_Sack count it.
		gameObject.name = "Coin";
		fallSpeed = speed;
	}
	
	void OnTriggerEnter(Collider other)
	{
		Destroy(gameObject);
	}
}
