/*
 * Records the screen position where the first touch begins. Other touch phases leave the stored
 * position unchanged.
 */
using UnityEngine;

public class SwipeDetector : MonoBehaviour
{
	public float minSwipeDistY;
	public float minSwipeDistX;
	private Vector2 startPos;

	void Update()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];

			switch (touch.phase)
			{
			case TouchPhase.Began:
				startPos = touch.position;
				break;
			case TouchPhase.Ended:
				break;
			}
		}
	}
}
