/*
 * Walks the enemy around its waypoints in order, waiting waypointStayTime seconds at each, and
 * turns it to face a point on request. EnemyAI calls DoPatrol each frame while patrol is true, and
 * it drives the shared NavMeshAgent; with no usable waypoint it switches patrol off. RotateTowards
 * turns only around the vertical axis.
 */
using UnityEngine;

public class EnemyPatrol : MonoBehaviour {

    public bool patrol;
    public GameObject[] wayPoints;
    /// <summary>
    /// Index of the current target waypoint; wraps to 0 after the last.
    /// </summary>
    int index = 0;

    public float waypointStayTime = 2;
    public float patrolSpeed = 2;

    /// <summary>
    /// Until this time the enemy idles at a reached waypoint; Start sets it to the current time so
    /// patrol begins at once.
    /// </summary>
    float stopTime;

    EnemyAI enemyAI;

    void Start()
    {
        enemyAI = GetComponent<EnemyAI>();
        stopTime = Time.time;
    }

    public void DoPatrol()
    {
        // A missing current waypoint ends patrolling, and nothing here sets patrol back to true.
        if (wayPoints == null || wayPoints.Length == 0 || !wayPoints[index])
        {
            patrol = false;
            return;
        }

        if (Time.time > stopTime)
        {
            enemyAI.anim.UpdateAnimation(AnimationType.walk);
            enemyAI.navMeshAgent.destination = wayPoints[index].transform.position;
            enemyAI.navMeshAgent.stoppingDistance = 0.1f;
            enemyAI.navMeshAgent.speed = patrolSpeed;

            // Arrival compares horizontal positions only, substituting the waypoint's height;
            // being 0.05 units away in x and z counts as arrived even on a slope.
            if (Vector3.Distance(wayPoints[index].transform.position, new Vector3(transform.position.x, wayPoints[index].transform.position.y, transform.position.z)) < 0.1f)
            {
                // With three waypoints the index goes 0, 1, 2, 0; the next destination is set on
                // the first frame after the stay ends.
                index = (index + 1) % wayPoints.Length;
                stopTime = Time.time + waypointStayTime;
            }
        }
        else
        {
            enemyAI.anim.UpdateAnimation(AnimationType.idle);
        }
    }


    bool MoveTowards(Vector3 position)
    {
        Vector3 swingDirection = position - transform.position;
        swingDirection.y = 0;

        if (swingDirection.magnitude < 0.5f)
        {
            return true;
        }

        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(swingDirection), 3 * Time.deltaTime);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

        Vector3 forward = transform.TransformDirection(Vector3.forward);

        float directionalSpeedModifier = Vector3.Dot(forward, swingDirection.normalized);
        directionalSpeedModifier = Mathf.Clamp01(directionalSpeedModifier); // Modifier value in [0,1]

        swingDirection = forward * enemyAI.chaseSpeed * directionalSpeedModifier;
        return false;
    }

    public void RotateTowards(Vector3 position)
    {
        Vector3 swingDirection = position - transform.position;
        swingDirection.y = 0;

        if (swingDirection.magnitude < 0.01f)
        {
            return;
        }

        // Each call turns a Time.deltaTime*5 fraction of the remaining angle, so repeated calls
        // ease towards the target; points within 0.01 units are skipped because LookRotation needs
        // a nonzero direction.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(swingDirection), Time.deltaTime * 5);
        transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);
    }
}
