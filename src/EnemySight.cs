using UnityEngine;

public class EnemySight : MonoBehaviour {

    EnemyAI enemyAI;

    public float fieldOfViewAngle=110f;
    [HideInInspector]
    public bool playerInSight;
    [HideInInspector]
    public Vector3 personalLastSighting;


	void Start ()
    {
        enemyAI = GetComponent<EnemyAI>();
	}

    
    public bool isPlayerInsight()
    {
        // Reset every call, so a true value holds only for this frame.
        playerInSight = false;

        //finding direction and angle of player from enemy location
        Vector3 direction = enemyAI.Player.position - (transform.position+enemyAI.GetEyeHeight());
        float angle = Vector3.Angle(direction,transform.forward);

        //first Checking angle of player from enemy location
        if (angle < fieldOfViewAngle * 0.5f)
        {
            RaycastHit hit;

            
            //when everything about angle is good as enemy is faceing player and player is within visible angle
            //cast a ray from enemy to player with max distance as attacking distance

            if (Physics.Raycast(transform.position + enemyAI.GetEyeHeight(), direction.normalized, out hit,enemyAI.attackDistance))
            {
                if (hit.transform.tag=="Player")
                {
                    playerInSight = true;
                    personalLastSighting = hit.transform.position;
                }
            }

        }

        return playerInSight;//playerInSight is true enemy can see player else false
    }
	
}
