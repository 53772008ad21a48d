/*
 * Moves an obstacle in an endless loop through the first four waypoints at 3 units per second,
 * once the CanMove message has set canMove.
 */
using UnityEngine;

public class Online_01_Obstacle_Controller : MonoBehaviour {

	public bool canMove;
	
	public Vector3[] waypoints;
	
	private int curWaypoint;
	
	void Update()
	{
		if (this.canMove)
		{
			this.Move();
		}
	}

	private void Move()
	{
		// Within 0.2 units of a waypoint the target moves to the next one, wrapping from index 3
		// back to 0.
		if (Vector3.Distance(base.transform.position, this.waypoints[this.curWaypoint]) <= 0.2f)
		{
			this.curWaypoint++;
			if (this.curWaypoint >= 4)
			{
				this.curWaypoint = 0;
			}
		}
		base.transform.position = Vector3.MoveTowards(base.transform.position, this.waypoints[this.curWaypoint], 3f * Time.deltaTime);
	}
	
	private void CanMove()
	{
		this.canMove = true;
	}
}
