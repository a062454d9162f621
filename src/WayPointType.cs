/// <summary>
/// The type of a tutorial WayPoint.
/// </summary>
public enum WayPointType
{
}
