/*
 * Plain data for one waypoint: a position, a radius and a WayPointType.
 */
using UnityEngine;

public class WayPoint
{
	public float x;
	public float y;
	public float radius;
	public WayPointType type;
	
	public WayPoint()
	{
	}
}
