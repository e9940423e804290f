/*
 * Moves an enemy between its claimed cover point's firing and safe spots and reports its position
 * through coverStatus. FindAndHideUnderCover frees any held point, asks the cover manager for the
 * closest free one, polls every 0.05 s until SetCoverPoint fills coverPointIndex, then runs to the
 * firing spot. HideUnderCover and GotoFirePoint set the NavMeshAgent's destination and start
 * BusyMe, which sets coverStatus to Safe or Fire once the enemy is within 0.8 units.
 */
using UnityEngine;
using System.Collections;


public class EnemyCover : MonoBehaviour {
    /// <summary>
    /// -1 means no point is held; any other value indexes the manager's allPoints, and that point
    /// is marked occupied.
    /// </summary>
    int coverPointIndex;
    public bool findCover;
    public CoverStatus coverStatus = CoverStatus.None;

    //ref components

    EnemyAI enemyAI;

    int i = 0;

    void Start(){
       
        
        //ref
        enemyAI = GetComponent<EnemyAI>();

        coverStatus = CoverStatus.None;
        coverPointIndex = -1;
        findCover = true;
    }



    public IEnumerator UpdateCoverPoint()
    {
        //Changing Cover Make privous cover free
        ResetCoverPoint();

        // Without a manager no point is requested and coverStatus is left unchanged.
        if(EnemiesCoverPointsManager.instance)
        {
            //getting closest cover point
            EnemiesCoverPointsManager.instance.QueueToGetClosestCoverPoint(transform.position,this);
            
            // Polls until SetCoverPoint succeeds; the manager keeps retrying while every point is
            // occupied.
            while(coverPointIndex==-1)
            {
                yield return new WaitForSeconds(0.05f);
            }
            GotoFirePoint();
        }
          
    }

    public void FindAndHideUnderCover()
    {
        StartCoroutine(UpdateCoverPoint());
    }

    public void HideUnderCover()
    {
        if (coverPointIndex != -1)
        {
            // The lock is lifted just long enough to play run, then restored, so a reload lock
            // survives the move.
            bool lockStatus = enemyAI.anim.locked;
            enemyAI.anim.locked = false;
            enemyAI.anim.UpdateAnimation(AnimationType.run);
            enemyAI.anim.locked = lockStatus;
            enemyAI.navMeshAgent.destination = EnemiesCoverPointsManager.instance.allPoints[coverPointIndex].safePoint.position;
            enemyAI.navMeshAgent.stoppingDistance = 0.1f;
            enemyAI.navMeshAgent.speed = enemyAI.chaseSpeed;
            StartCoroutine(BusyMe(EnemiesCoverPointsManager.instance.allPoints[coverPointIndex].safePoint.position, CoverStatus.Safe));
        }
            
    }

    public void GotoFirePoint()
    {
        if (coverPointIndex != -1)
        {
            bool lockStatus = enemyAI.anim.locked;
            enemyAI.anim.locked = false;
            enemyAI.anim.UpdateAnimation(AnimationType.run);
            enemyAI.anim.locked = lockStatus;
            enemyAI.navMeshAgent.destination = EnemiesCoverPointsManager.instance.allPoints[coverPointIndex].firingPoint.position;
            enemyAI.navMeshAgent.stoppingDistance = 0.1f;
            enemyAI.navMeshAgent.speed = enemyAI.chaseSpeed;
            StartCoroutine(BusyMe(EnemiesCoverPointsManager.instance.allPoints[coverPointIndex].firingPoint.position, CoverStatus.Fire));
        }
           
    }


    public void ResetCoverPoint()
    {
        if (coverPointIndex != -1)
        {
            EnemiesCoverPointsManager.instance.allPoints[coverPointIndex].occupied = false;
            coverPointIndex = -1;
        }
    }

    public void SetCoverPoint(int point)
    {
        // Refuses a point claimed by someone else after the manager's scan, leaving
        // coverPointIndex unchanged.
        if (!EnemiesCoverPointsManager.instance.allPoints[point].occupied)
        {
            //Free Older Cover Points
            if (coverPointIndex != -1)
                EnemiesCoverPointsManager.instance.allPoints[coverPointIndex].occupied = false;
            
            coverPointIndex = point;
            //Take Cover in new cover Point
            EnemiesCoverPointsManager.instance.allPoints[point].occupied = true;
        }
        else
        {
            Debug.Log("Invalid Cover Point!");
        }
    }



    IEnumerator BusyMe(Vector3 dest,CoverStatus status)
    {
        // Height is ignored by copying the enemy's own y into the target; a target at (3,5,0) with
        // the enemy at y 0 is compared as (3,0,0).
        dest.y = transform.position.y;
        while ((Vector3.Distance(transform.position,dest)) >=0.8f)
        {
            yield return new WaitForSeconds(0.1f);
        }
        coverStatus = status;
    }
}
