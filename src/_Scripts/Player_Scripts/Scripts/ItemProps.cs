/*
 * Holds an item's price and itemSM value, set in the Inspector.
 */
using UnityEngine;

public class ItemProps : MonoBehaviour {

	public int itemPrice;
	public float itemSM;

}
