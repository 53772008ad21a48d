/*
 * Holds a costume's price, itemSM value and the texture PlayerInit applies as a decal.
 */
using UnityEngine;

public class CostumeProps : MonoBehaviour {

	public int itemPrice;
	public float itemSM;
	public Texture costume;

}
