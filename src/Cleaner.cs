/*
 * Drives a worker that walks a Seeker path to targetPosition, works there for ten seconds, then
 * walks back to homePosition, with animator triggers, sprite flipping, wind drift and footstep
 * sounds. GoToWork requests a path, OnPathComplete stores it and resets the waypoint index, and
 * Update steps along it. Each arrival at the end of a path flips working: arriving at work starts
 * ReturnHome, and arriving home makes the worker stand.
 */
using UnityEngine;
using System.Collections;
using Pathfinding;
using UnityEngine.UI;

[System.Serializable]
public class Cleaner : MonoBehaviour
{
    public float speed;
    public float textEndTime = float.PositiveInfinity;
    public GameObject speechBubbleParent;
    public Text speechBubbleText;
    public Animator animator;
    public SpriteRenderer sRenderer;
    public AudioClip[] walkingSounds;
    public AudioSource audioSource;

    //AI
    public Transform targetPosition;
    public Transform homePosition;
    private Seeker seeker;
    public Path path;
    public float nextWaypointDistance;
    private int currentWaypoint;
    public enum AgentState { Stand, Work, Walk };
    /// <summary>
    /// Tracks the animation last triggered, so each trigger below is set only when the state
    /// actually changes.
    /// </summary>
    private AgentState state = AgentState.Stand;
    public bool working = false;
    private int walkSoundIndex = 0;

    public void Start()
    {
        seeker = GetComponent<Seeker>();
    }

    public void OnPathComplete(Path p)
    {
        if (!p.error)
        {
            path = p;
            if (state != AgentState.Walk)
            {
                print("now walk");
                animator.SetTrigger("Walk");
            }
            state = AgentState.Walk;
            //Reset the waypoint counter
            currentWaypoint = 0;
        }
    }

    public void GoToWork()
    {
        // Orders are ignored from arrival at work until arrival home, because working stays true
        // on the way back; a call while still walking to work is not blocked and requests a fresh
        // path.
        if (working)
        {
            return;
        }
        if (state != AgentState.Walk)
        {
            print("now walk2");
            animator.SetTrigger("Walk");
        }
        state = AgentState.Walk;
        seeker.StartPath(transform.position, targetPosition.position, OnPathComplete);
    }

    public IEnumerator ReturnHome()
    {
        yield return new WaitForSeconds(10);

        if (state != AgentState.Walk)
        {
            print("now walk3");
            animator.SetTrigger("Walk");
        }
        state = AgentState.Walk;
        seeker.StartPath(transform.position, homePosition.position, OnPathComplete);
    }

    public void Update()
    {
        sRenderer.transform.rotation = RotationManager.rotation;

        if (path == null)
            return;


        // Past the end, the arrival step has already run; while waiting at work nothing changes
        // here.
        if (currentWaypoint > path.vectorPath.Count)
        {
            if (!working)
            {
                if (state != AgentState.Stand)
                {
                    print("Now stand");
                    animator.SetTrigger("Stand");
                }
                state = AgentState.Stand;
            }
            return;
        }
        // Reached the last waypoint: with four waypoints this runs once when the index hits 4, and
        // the increment to 5 sends later frames to the branch above.
        if (currentWaypoint == path.vectorPath.Count)
        {
            if (working)
            {
                working = false;
                if (state != AgentState.Stand)
                {
                    print("Now stand");
                    animator.SetTrigger("Stand");
                }
                state = AgentState.Stand;
            }
            else
            {
                working = true;
                if (state != AgentState.Work)
                {
                    print("Now work");
                    animator.SetTrigger("Work");
                }
                state = AgentState.Work;
                StartCoroutine(ReturnHome());
            }
            currentWaypoint++;
            return;
        }

        //Direction to the next waypoint
        Vector3 dir = (path.vectorPath[currentWaypoint] - transform.position).normalized;
        dir *= speed;
        //add wind
        dir += (Vector3)RotationManager.force;

        bool rightSide = dir.x > 0;
        // Skips flipping on near-zero movement so the sprite keeps its facing while standing
        // still.
        if (sRenderer.flipX != rightSide && dir.magnitude >= 0.02f)
        {
            sRenderer.flipX = rightSide;
        }

        //Move the agent
        transform.position = transform.position + dir * Time.deltaTime;

        //check if close to next waypoint
        //if yes, close to next
        if ((transform.position - path.vectorPath[currentWaypoint]).sqrMagnitude < nextWaypointDistance * nextWaypointDistance)
        {
            currentWaypoint++;
            return;
        }
    }

    public void WalkSound()
    {
        audioSource.PlayOneShot(walkingSounds[walkSoundIndex], 0.15f);
        // Wraps to the first clip after the last.
        walkSoundIndex = (walkSoundIndex + 1) % walkingSounds.Length;
    }
}
