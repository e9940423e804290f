/*
 * Keeps the shared cover points and hands the nearest free one to an enemy that asks. Start builds
 * one CoverPoint per child of this object's first child, using that child's first and second
 * children as the safe and firing spots. An EnemyCover calls QueueToGetClosestCoverPoint; a
 * coroutine then scans the points and calls SetCoverPoint on the requester, which marks the point
 * occupied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EnemiesCoverPointsManager : MonoBehaviour {


    /// <summary>
    /// Set in Awake so it exists before any EnemyCover asks; EnemyCover reaches allPoints through
    /// it.
    /// </summary>
    public static EnemiesCoverPointsManager instance;

    public CoverPoint[] allPoints;
    /// <summary>
    /// Requesters are only ever appended, so the index given to each search stays valid.
    /// </summary>
    List<EnemyCover> queue;

    void Awake()
    {
       instance = this;
        queue = new List<EnemyCover>();

    }

    void Start () {
        // Replaces any points assigned in the inspector.
        allPoints = new CoverPoint[transform.GetChild(0).childCount];
        for (int i = 0; i < transform.GetChild(0).childCount; i++)
        {
            allPoints[i] = new CoverPoint();
            allPoints[i].Parent = transform.GetChild(0).GetChild(i);
            allPoints[i].occupied = false;
            if (allPoints[i].safePoint == null)
                allPoints[i].safePoint= allPoints[i].Parent.GetChild(0);
            if (allPoints[i].firingPoint == null)
                allPoints[i].firingPoint = allPoints[i].Parent.GetChild(1);
        }
    }

    public void QueueToGetClosestCoverPoint(Vector3 pos,EnemyCover refEnemyCover)
    {
        queue.Add(refEnemyCover);
        StartCoroutine(GetClosestCoverPoint(pos,queue.Count-1));
    }

    public IEnumerator GetClosestCoverPoint(Vector3 pos, int index)
    {
        
        int closest = -1;
        int occupiedCount = 0;
        for (int i = 0; i < allPoints.Length; i++)
        {
            if (!allPoints[i].occupied)
            {
                if (closest == -1)
                {
                    closest = i;
                }
                else
                {
                    float closestPointDistFromEnemy = Vector3.Distance(allPoints[closest].Parent.position, pos);
                    float currentPointDistFromEnemy = Vector3.Distance(allPoints[i].Parent.position, pos);
                    if (currentPointDistFromEnemy < closestPointDistFromEnemy)
                        closest = i;
                }
            }
            else
                occupiedCount++;

            // Yields at least a frame per point, so other enemies can claim points during a scan;
            // that is why the winner is checked again below.
            yield return new WaitForSeconds(0);
        }

        if (closest != -1 && !allPoints[closest].occupied)
        {
            queue[index].SetCoverPoint(closest);
        }
        else
        {
            // With no free point it waits a frame, restarts the search and keeps retrying until one frees up.
            yield return new WaitForSeconds(0);
            StartCoroutine(GetClosestCoverPoint(pos, index));
            Debug.Log("No Cover Point Found!" + gameObject.name);
        }
        Debug.Log("Occupied Count : " + occupiedCount);
    }
	

}
