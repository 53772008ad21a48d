/*
 * Holds a furniture prefab's price and usage time, which BuildWindow displays and charges.
 */
using UnityEngine;

public class FurnitureProps : MonoBehaviour {

	public int			fPrice;
	public float		fUsageTime;
}
