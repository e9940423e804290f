using UnityEngine;
using System.Collections;


/// <summary>
/// This class control all the attacking methods for Enemy
/// </summary>

public class EnemyAttack : MonoBehaviour {

    //Attack Variables
    public float damage = 60;
    public float bulletsLeft = 30;
    public float bulletsPerClip = 30;
    public float attackRange = 50;
    public float shootingDelay = 0.83f;
    private float lastShootingTime;
    [HideInInspector]
    public bool isFirstFire = true;
    public LayerMask mask = 3;


    //Sound Muzzle and BulletTracer
    public ParticleEmitter bulletTracer;
    public GameObject muzzle;
    public AudioClip fireSound;
    public AudioClip reloadSound;

    bool reloading;


    public Transform Player;


    //ref Componenets
    private EnemyAI enemyAI;
    private EnemyCover enemyCover;

    int i=0;

	void Start ()
    {
        enemyAI = GetComponent<EnemyAI>();
        enemyCover = GetComponent<EnemyCover>();
	}


    public void Fire1()
    {
        // Busy is never set in the code shown, so that branch does nothing.
        if(enemyCover.coverStatus == CoverStatus.Busy)
        {}
        else if(enemyCover.coverStatus == CoverStatus.Fire && bulletsLeft>0)
        {
            enemyAI.LookTowardsPlayer();
            // The first shot waits a full shootingDelay after reaching the firing point.
            if (isFirstFire)
            {
                lastShootingTime = Time.time;
                isFirstFire = false;
                enemyAI.anim.UpdateAnimation(AnimationType.fire);
            }
            
            if (Time.time - lastShootingTime >= shootingDelay)
            {
                lastShootingTime = Time.time;
                FireOneShot();
                muzzle.SetActive(true);
                Invoke("MuzzleOff", 0.1f);
            }
        }
        else if(bulletsLeft<=0 && enemyCover.coverStatus==CoverStatus.Safe)
        {
            if(!reloading)
            StartCoroutine("Reload");
        }
        else if (bulletsLeft <= 0)
        {
            enemyCover.HideUnderCover();
        }
        else
        {
            enemyCover.GotoFirePoint();
        }
        
        
    }

    IEnumerator Reload()
    {
        if (reloading)
            yield break;

        reloading = true;
        
        enemyAI.anim.locked = false;
        enemyAI.anim.UpdateAnimation(AnimationType.reload);
        // Locked stays on for the reload, holding the reload clip until the wait ends.
        enemyAI.anim.locked = true;

        yield return new WaitForSeconds(1.5f);   //here 1.5f is the magic number	which i had taken from animation clip

        bulletsLeft = bulletsPerClip;
        // Without this a shot could fire right after the reload.
        lastShootingTime = Time.time;   //Update the last fire time as well to overcome rapid fire sometimes

        enemyAI.anim.locked = false;
        reloading = false;


    }

    //This is the main attacking method
    public void FireOneShot()
    {
        enemyAI.anim.UpdateAnimation(AnimationType.fire);
        if (fireSound)
        {
            PlaySound.instance.PlayClipAtPoint(fireSound, transform.position);
        }

        bulletsLeft--;
        //We raycast from the enemy's eye height towards the player to see if the enemy hit anything with its bullet
        RaycastHit hit;
        Vector3 direction = Player.position- EyeHeightPosition();
        // The ray aims at the player's pivot from eye height and stops at attackRange or on the
        // first collider in mask.
        if (Physics.Raycast(EyeHeightPosition(), direction, out hit, attackRange, mask))
        {
            Debug.DrawLine(EyeHeightPosition(), hit.point, Color.yellow);
            EmitFireParticle();
            if (hit.collider.tag == "Player")
            {
                hit.collider.gameObject.GetComponent<FPSPlayer>().ApplyDamage(damage);
            }
            else if (hit.collider.name == "Cube")
            {
                //If a barrel is hit
                // Hidden first: Destroy waits for the frame end, and the next shot must pass the barrel.
                hit.collider.transform.parent.gameObject.SetActive(false);
                Destroy(hit.collider.transform.parent.gameObject);
                FireOneShot();
            }

        }

    }

    void EmitFireParticle()
    {
        bulletTracer.Emit();
        // Sends "Fired" to this object, so EnemyAI alarms enemies within 10 units.
        SendMessage("Fired", SendMessageOptions.DontRequireReceiver);

    }

    //return position at which eyes are located
    public Vector3 EyeHeightPosition()
    {
        return transform.position + enemyAI.GetEyeHeight();
    }

    void MuzzleOff()
    {
        muzzle.SetActive(false);
    }

    void RayCastDetection()
    {
        RaycastHit hit;
        Physics.Raycast(transform.position, transform.forward, out hit);
        Vector3 rayDirection = hit.point - transform.position;
        Vector3 reflection = Vector3.Reflect(rayDirection, hit.normal);
        Debug.DrawLine(transform.position, hit.point, Color.green);
        Debug.DrawRay(hit.point, reflection, Color.red);

    }
}
