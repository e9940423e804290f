/*
 * Each frame moves this object towards pointB at speed units per second, stopping exactly on it.
 */
using UnityEngine;

public class PlayerEntrance : MonoBehaviour {

    public Transform target;
    public float speed;
    public Transform pointA;
    public Transform pointB;

    void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, pointB.position, speed * Time.deltaTime);
    }
}
