using UnityEngine;
using Pathfinding;

[System.Serializable]
public class Assistant : MonoBehaviour
{
    public Transform targetPosition;
    private Seeker seeker;
    public Path path;
    public float speed = 2;
    public float nextWaypointDistance = 3;
    private int currentWaypoint;
    public float repathRate = 0.5f;
    private int lastRepath = -9999;

    public void Start()
    {
        seeker = GetComponent<Seeker>();
        seeker.StartPath(transform.position, targetPosition.position, OnPathComplete);
    }

    public void OnPathComplete(Path p)
    {
        // A failed path is ignored, so the previous path and waypoint stay in use.
        if (!p.error)
        {
            path = p;
            //Reset the waypoint counter
            currentWaypoint = 0;
        }
    }

    public void Update()
    {
        if (path == null)
        {
            //We have no path to move after yet
            return;
        }

        // currentWaypoint goes one past Count after the end is logged, so the agent stops moving
        // and the message is printed only once.
        if (currentWaypoint > path.vectorPath.Count) return;
        if (currentWaypoint == path.vectorPath.Count)
        {
            Debug.Log("End Of Path Reached");
            currentWaypoint++;
            return;
        }

        //Direction to the next waypoint
        Vector3 dir = (path.vectorPath[currentWaypoint] - transform.position).normalized;
        dir *= speed;

        //Move the agent
        transform.position = transform.position + dir * Time.deltaTime;

        //check if close to next waypoint
        //if yes, close to next
        if ((transform.position - path.vectorPath[currentWaypoint]).sqrMagnitude < nextWaypointDistance * nextWaypointDistance)
        {
            // Squared distances avoid a square root. With nextWaypointDistance 3, any point where
            // sqrMagnitude is under 9 counts as reached.
            currentWaypoint++;
            return;
        }
    }
}
