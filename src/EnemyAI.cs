using UnityEngine;
using System.Collections;
using UnityEngine.UI;


/// <summary>
/// This class control General AI for Enemy
/// Mainly manages States like patrol,attack,cover point,and chase
/// </summary>

[RequireComponent(typeof(NavMeshAgent))]
public class EnemyAI : MonoBehaviour
{
    /// <summary>
    /// Active means live combat mode: chasing or attacking instead of patrolling.
    /// </summary>
    [SerializeField]
    private bool isActive = false;
    private bool isDead = false;
    
    /// <summary>
    /// Hidden on death so the body stops taking hits, shown again on respawn.
    /// </summary>
    public GameObject colliderss;

    //Enemy Components
    public Transform Player;
    [HideInInspector]
    public AnimationController anim;
    [HideInInspector]
    public NavMeshAgent navMeshAgent;
    [HideInInspector]
    public EnemyAttack enemyAttack;
    private EnemyPatrol enemyPatrol;
    private EnemyCover enemyCover;

    // Respawn Variables
    [HideInInspector]
    public Vector3 position;
    [HideInInspector]
    public Quaternion rotation;
    [HideInInspector]
    public bool goneOffline;
    [HideInInspector]
    public float distance;


    //General Movement
    public float chaseSpeed = 2;

    //Detection Distances
    public float attackDistance = 10.0f;

    public float listenDistance = 20f;

    //these layers are used to find nearby enemies to alarm
    public LayerMask mask = (1<<13);

    //this decides eyes height of enemy for eye-sighting
    Vector3 eyeHeight = new Vector3(0,2,0.25f);

    //this flag is useful for enemy to proceed for chase again after attacking player 
    bool canChase=true;

    void Start()
    {
        anim = GetComponent<AnimationController>();
        enemyAttack = GetComponent<EnemyAttack>();
        enemyPatrol = GetComponent<EnemyPatrol>();
        enemyCover = GetComponent<EnemyCover>();
        navMeshAgent = GetComponent<NavMeshAgent>();
        CacheTransform();
    }

    void Update()
    {
        // remainnigDistance could be infinity or NaN so calculating distance myself
        distance = navMeshAgent.remainingDistance;
        // remainingDistance is unreliable when there is no path, at the end of a path, or while
        // patrolling to a waypoint, so the straight-line distance to the player is used then.
        if (distance < 0.5f || distance == Mathf.Infinity ||enemyPatrol.patrol)
        {
            distance = GetDistance();
        }

        if (isActive)
        {
            //Enemy in Live Mode
            if (distance < listenDistance)
            {
                // Once an attack starts canChase stays false until respawn, so the enemy holds its
                // cover and shoots.
                if (distance > attackDistance && canChase)
                {
                    chase();
                }

                else
                {
                    canChase = false;
                    Attack();
                }
            }
            else
            {
                Debug.Log("Can't listen as distance is" + distance);
            }
        }
        else
        {
            if (enemyPatrol.patrol)
            {
                enemyPatrol.DoPatrol();
            }

            bool canSeePlayer = CanSeePlayer();

            //enemy should be active too if enemy sees the player or player is near enemy
            //don't check if player is in sigle - so that player can't oversmart enemy - note that enemy will start chasing before player attacks enemy
            //enemy will automatically start attacking again as enemy is inside attack distance
            //last line enemy can see player itself
            if((distance < attackDistance && canSeePlayer) || distance< 3)
            {
                GotActive();
            }
            else
            {
                if (canSeePlayer)
                {
                    GotActive();
                }
            }
        }

    }

    /// <summary>
    /// Make All Nearby Enemy Active
    /// </summary>
    public void GotActive(bool nearbyOnly = false)
    {
        // Dead or already active enemies ignore alarms, so enemies don't keep waking each other.
        if (isDead || isActive) { }
        else
        {
            isActive = true;
            enemyPatrol.patrol = false;
            listenDistance = 100.0f;
            if (nearbyOnly)
                StartCoroutine("AlarmNearbyEnemy", 5);//5 for fps
            else
                StartCoroutine("AlarmNearbyEnemy", 20);//20 for fire
        }

    }

    public void GotDeactive()
    {
        isActive = false;
    }

    public bool amIActive()
    {
        return isActive;
    }

    void Fired()
    {
        StartCoroutine("AlarmNearbyEnemy", 10);
    }

    /// <summary>
    /// This method activate all nearby enemies
    /// </summary>
    /// <param name="radius"> area of effect</param>
    /// <returns></returns>
    public IEnumerator AlarmNearbyEnemy(float radius)
    {
        Collider[] enemies = Physics.OverlapSphere(transform.position, radius, mask);
        foreach (var item in enemies)
        {
            if (item != null && item.gameObject != this.gameObject)
            {
                item.gameObject.SendMessage("GotActive", true, SendMessageOptions.DontRequireReceiver);
            }

            yield return new WaitForSeconds(1.0f);
        }
    }

    public void Attack()
    {
        // Looks for cover only on the first attack frame after a chase; chase() sets the flag
        // again.
        if (enemyCover.findCover)
        {
            enemyCover.FindAndHideUnderCover();
            enemyCover.findCover = false;
        }
        enemyAttack.Fire1();     
    }

    public void LookTowardsPlayer()
    {
        enemyPatrol.RotateTowards(Player.position);
    }

    /// <summary>
    /// Sets goneOffline so EnemiesController stops toggling this enemy and respawns it once the
    /// player is far away.
    /// </summary>
    public void SetUpRespawn()
    {
        isDead = false;
        goneOffline = true;
        GotActive();//Make all Nearby Enemy Live or Active
    }

    public void UpdateRespawn()
    {
        transform.position = position;
        transform.rotation = rotation;
        goneOffline = false;
        GotDeactive();
        navMeshAgent.Resume();
        if (colliderss) colliderss.SetActive(true);
        anim.locked = false;
        canChase = true;
        anim.locked = false;
        anim.UpdateAnimation(AnimationType.idle);
    }

    public void CacheTransform()
    {
        position = transform.position;
        rotation = transform.rotation;
    }

    /// <summary>
    /// Deactivates before marking dead; once isDead is set, later alarms cannot wake it.
    /// </summary>
    void Die()
    {
        GotDeactive();//make enemy deactive
        isDead = true;
        navMeshAgent.Stop();
        StartCoroutine("AlarmNearbyEnemy", 10);
        if (colliderss)
        {
            colliderss.SetActive(false);
        }
    }

    void chase()
    {
        anim.UpdateAnimation(AnimationType.run);
        navMeshAgent.SetDestination(Player.position);
        // Stopping at attackDistance leaves the enemy within the range where Update switches to
        // attacking.
        navMeshAgent.stoppingDistance = attackDistance;
        navMeshAgent.speed = chaseSpeed;
        enemyCover.findCover = true;
        Debug.Log("Chasing with anmation of "+gameObject.name);
    }

    /// <summary>
    ///  Get distance between players
    /// </summary>
    /// <returns>Dist in the heighest i.e y-axis is not ignored </returns>
    float GetDistance()
    {
        return Vector3.Distance(Player.position, transform.position);
    }

    /// <summary>
    /// IN THIS Case Y axis is not Taken into Account
    /// </summary>
    /// <returns></returns>
    float GetDistanceIgnoringHeight()
    {
        return Vector3.Distance(Player.position, new Vector3(transform.position.x, Player.position.y, transform.position.z));
    }

    /// <summary>
    /// Suppose Player is on First Floor and Enemy On Ground - Not in sight if height raises second floor
    /// This methohd make sense while active enemy 
    /// </summary>
    /// <returns>Wether EnemySeePlayer</returns>
    public bool CanSeePlayer()
    {
        return GetComponent<EnemySight>().isPlayerInsight();
    }

    public Vector3 GetEyeHeight()
    {
        return eyeHeight;
    }

    void OnAnimatorMovessss()
    {
        if (navMeshAgent.velocity.magnitude < 0.01f && enemyPatrol.patrol)
        {
            anim.UpdateAnimation(AnimationType.idle);
        }
    }
}
