/*
 * Each frame walks the enemies array twice, first turning idle enemies on or off by their distance
 * to the player, then reviving enemies waiting to respawn once the player is far enough away. Each
 * entry's EnemyAI is read from its first child, so every enemy root needs at least one child. Null
 * entries and entries without an EnemyAI are skipped.
 */
using UnityEngine;

/// <summary>
/// This class is used to improve performance by settting visible true/false for enemies(scripts)
/// </summary>
public class EnemiesController : MonoBehaviour {

    //All the Enemies in Scene
    public GameObject[] enemies;

    //Distance under which enemies become visible 
    public float visibleDistance = 100;
    /// <summary>
    /// An offline enemy is revived only when the player is farther than this from the enemy root.
    /// </summary>
    public float respawnDistance = 100;

    void Start()
    {
    }

    void Update()
    {
        SetVisibleEnemies();
        RespawnEnemies();
    }

    public void SetVisibleEnemies()
    {
        foreach (GameObject item in enemies)
        {
            if (item)
            {
                EnemyAI enemyAI = item.transform.GetChild(0).GetComponent<EnemyAI>();
                if (enemyAI)
                {
                    // Active enemies and enemies waiting to respawn are left alone, so a chasing
                    // enemy is never hidden when the player moves away.
                    if (!enemyAI.goneOffline && !enemyAI.amIActive())
                    {
                        if (Vector3.Distance(enemyAI.Player.position, item.transform.position) < visibleDistance)
                        {
                            item.SetActive(true);
                        }
                        else
                        {
                            // At exactly visibleDistance neither branch applies and the active
                            // state stays as it was; with 100, a distance of 100 changes nothing.
                            if (Vector3.Distance(enemyAI.Player.position, item.transform.position) > visibleDistance)
                            {
                                item.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }

    public void RespawnEnemies()
    {
        foreach (GameObject item in enemies)
        {
            if (item)
            {
                EnemyAI enemyAI = item.transform.GetChild(0).GetComponent<EnemyAI>();
                if (enemyAI)
                {
                    if (enemyAI.goneOffline && Vector3.Distance(enemyAI.Player.position, item.transform.position) > respawnDistance)
                    {
                        // The root is shown before UpdateRespawn, which moves the enemy back to
                        // its cached start and clears goneOffline, so each enemy is revived only
                        // once.
                        item.SetActive(true);
                        enemyAI.UpdateRespawn();
                        print("respawning....");
                    }
                }
            }
        }
    }
}
