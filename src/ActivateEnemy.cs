/*
 * Receiving ApplyDamage wakes each listed enemy with GotActive(true); objects lacking that
 * receiver are skipped.
 */
using UnityEngine;

public class ActivateEnemy : MonoBehaviour {

    public GameObject[] enemy;

    void ApplyDamage(float damage)
    {
        foreach (GameObject enemyObject in enemy)
        {
            enemyObject.SendMessage("GotActive", true, SendMessageOptions.DontRequireReceiver);
        }

    }
    
}
