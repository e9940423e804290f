using UnityEngine;

public class ThrowWeapon : MonoBehaviour
{

    //this will create a gun when enemy will be dead
    //create a gun at gunInstantiate's position and rotation
    //and finally destroy it after 30 sec;

    public GameObject weapon;
    public GameObject otherObject;

    public GameObject wireless;
    public GameObject disableWeapon;

    public Transform gunInstantiatePoint;
    public bool applyForce;

    void Die()
    {
        if (disableWeapon)
        {
            disableWeapon.SetActive(false);
        }

        if (otherObject)
        {
            otherObject.SetActive(true);
        }

        if (wireless)
        {
            wireless.SetActive(true);
        }

        // Spawns at gunInstantiatePoint but is then moved to this object's position;
        // gunInstantiatePoint must be assigned.
        GameObject go = Instantiate(weapon, gunInstantiatePoint.position, gunInstantiatePoint.rotation) as GameObject;
        if (go)
        {
            go.transform.position = transform.position;
            go.SetActive(true);
            if (go.GetComponent<Rigidbody>() && applyForce)

                go.GetComponent<Rigidbody>().AddForce(go.transform.forward * 8, ForceMode.Impulse);

        }

        // The dropped gun lasts 30 seconds.
        Destroy(go, 30);//system will clear this gun after 30 second

    }
}
