using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Follows the player's car along the active track's waypoints: the lap, the waypoint it heads for
/// and how far along the race it is, by the same rule as the opponents' driver.
/// </summary>
public class my_ai : MonoBehaviour
{
    public static my_ai access;
    public int lap;
    public int currentWaypoint;
    List<Transform> waypoints;
    void Awake()
    {
        access = this;
        waypoints = FindObjectOfType<RCC_AIWaypointsContainer>().waypoints;
    }
    void Update()
    {
        if (Vector3.Distance(transform.position, waypoints[currentWaypoint].position) < RCC_AICarController.reach)
        {
            currentWaypoint++;
            if (currentWaypoint >= waypoints.Count)
            {
                currentWaypoint = 0;
                lap++;
            }
        }
    }
    public float displacement()
    {
        return (lap * waypoints.Count + currentWaypoint) * 1000f - Vector3.Distance(transform.position, waypoints[currentWaypoint].position);
    }
    /// <summary>
    /// True while the waypoint the car heads for lies behind it.
    /// </summary>
    public bool WR()
    {
        return Vector3.Dot(transform.forward, waypoints[currentWaypoint].position - transform.position) < 0;
    }
}
