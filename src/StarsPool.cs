/*
 * Holds a list of star objects assigned in the Inspector.
 */
using UnityEngine;

public class StarsPool : MonoBehaviour
{

	public GameObject[] stars;
}
