/*
 * Follows an assigned target from seven units up and four behind at a fixed 45-degree pitch. It
 * only does so after SetCamera has run and while the room holds two players.
 */
using UnityEngine;

public class Online_01_Camera : Photon.MonoBehaviour 
{
	public GameObject myTarget;
	private Vector3 camPos;
	private bool canFollow;
	
	void Update () 
	{
		if(canFollow && myTarget!=null && PhotonNetwork.playerList.Length==2)
		{
			camPos=new Vector3(myTarget.transform.position.x, myTarget.transform.position.y+7, myTarget.transform.position.z-4);
			transform.position=Vector3.Lerp(transform.position, camPos,Time.deltaTime*4);
			transform.rotation=Quaternion.Euler(45,0,0);
		}
	}
	void SetCamera(GameObject target)
	{
		myTarget=target;
		canFollow=true;
	}
}
