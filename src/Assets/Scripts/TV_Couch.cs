/*
 * A component whose Start and Update are empty, so it adds no behaviour.
 */
using UnityEngine;

public class TV_Couch : MonoBehaviour 
{
	void Start () 
	{
	}
	
	void Update () 
	{
	
	}
}
