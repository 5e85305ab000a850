// Stand-in for the car-physics asset's classes (RCC_*). No physics: a car that can be controlled
// and has gas moves straight along its forward direction at its top speed.
using System.Collections.Generic;
using UnityEngine;

// The car.
public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public float handbrakeInput;
    public float NoS = 100;
    public float maxspeed = 140;
    public float steerAngle = 40;
    public float engineTorque = 2000;
    public float gasInput;
    public bool boostInput;

    void Update()
    {
        if (!canControl || gasInput <= 0) return;
        float speed = maxspeed / 3.6f * gasInput;
        if (boostInput && NoS > 0)
        {
            speed *= 1.5f;
            NoS = Mathf.Max(0, NoS - 20 * Time.deltaTime);
        }
        transform.position = transform.position + transform.forward * (speed * Time.deltaTime);
    }
}

// One track's waypoints, in driving order.
public class RCC_AIWaypointsContainer : MonoBehaviour
{
    public List<Transform> waypoints = new List<Transform>();
}

// The opponents' driver: heads for the next waypoint of the active track and gives gas.
public class RCC_AICarController : MonoBehaviour
{
    public const float reach = 5;
    public int currentWaypoint;
    public int lap;
    RCC_AIWaypointsContainer track;
    RCC_CarControllerV3 car;

    void Awake()
    {
        track = FindObjectOfType<RCC_AIWaypointsContainer>();
        car = GetComponent<RCC_CarControllerV3>();
    }

    void Update()
    {
        car.gasInput = 0;
        if (!car.canControl) return;
        if (Vector3.Distance(transform.position, track.waypoints[currentWaypoint].position) < reach)
        {
            currentWaypoint++;
            if (currentWaypoint >= track.waypoints.Count)
            {
                currentWaypoint = 0;
                lap++;
            }
        }
        transform.rotation = Quaternion.LookRotation(track.waypoints[currentWaypoint].position - transform.position);
        car.gasInput = 1;
    }

    // How far along the race the car is: 1000 a waypoint passed, less the metres still to go.
    public float displacement()
    {
        return (lap * track.waypoints.Count + currentWaypoint) * 1000f - Vector3.Distance(transform.position, track.waypoints[currentWaypoint].position);
    }
}

// The on-screen controls: the player's car, its control and its nitro.
public class RCC_MobileButtons : MonoBehaviour
{
    public static RCC_MobileButtons access;
    // One car a buggy slot, by PlayerPrefs "active_buggy".
    public GameObject[] cars;
    public bool nitro;
    bool control = true;
    RCC_CarControllerV3 car;

    void Awake()
    {
        access = this;
    }

    void Update()
    {
        if (car != null) car.boostInput = nitro;
    }

    public RCC_CarControllerV3 play()
    {
        GameObject chosen = cars[PlayerPrefs.GetInt("active_buggy")];
        chosen.SetActive(true);
        car = chosen.GetComponent<RCC_CarControllerV3>();
        car.canControl = control;
        return car;
    }

    public void star(bool b)
    {
        control = b;
        if (car != null) car.canControl = b;
    }

    public void NNNF()
    {
        nitro = false;
    }
}
