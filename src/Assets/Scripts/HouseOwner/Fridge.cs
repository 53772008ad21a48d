/*
 * Sets the Animator's Opening and Closing bools, one true and one false, to play the fridge's open
 * or close animation.
 */
using UnityEngine;

public class Fridge : MonoBehaviour {

	Animator			anim;
	public Transform	fridgeEnter;
	
	public float		usageSpeed;
	
	void Start() 
	{
		anim = GetComponent<Animator>();
	}

	public void  Open() 
	{
		anim.SetBool("Closing", false);
		anim.SetBool("Opening", true);
	}

	public void  Close() 
	{
		anim.SetBool("Opening", false);
		anim.SetBool("Closing", true);
	}
}
