using UnityEngine;
using System.Collections;

/// <summary>
/// Takes the player's shots: hit1 while alive; once health is spent it counts the kill, frees the
/// cover point and sends "Die", and after bodyTime hides the enemy until EnemiesController
/// respawns it.
/// </summary>
public class EnemyHealth : MonoBehaviour {

    public float health = 100;
    //seconds the body lies before it is hidden
    public float bodyTime = 5;

    float startHealth;
    EnemyAI enemyAI;

    void Start()
    {
        startHealth = health;
        enemyAI = GetComponent<EnemyAI>();
    }

    //sent by the player's weapon
    void ApplyDamage(float damage)
    {
        if (health <= 0)
            return;

        health -= damage;
        if (health > 0)
        {
            enemyAI.anim.UpdateAnimation(AnimationType.hit1);
            return;
        }

        GameManager._enemiesKilled++;
        GameManager._enemiesToBeKilled--;
        GetComponent<EnemyCover>().ResetCoverPoint();
        enemyAI.anim.locked = false;
        enemyAI.anim.UpdateAnimation(AnimationType.die);
        enemyAI.anim.locked = true;
        SendMessage("Die");
        StartCoroutine(HideBody());
    }

    IEnumerator HideBody()
    {
        yield return new WaitForSeconds(bodyTime);
        health = startHealth;
        enemyAI.SetUpRespawn();
        //EnemiesController's entry is the parent
        transform.parent.gameObject.SetActive(false);
    }
}
