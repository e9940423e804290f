using UnityEngine;

public class Instantiate : MonoBehaviour {
    public int _Instantiate_Zombies;
    public Transform _zombie;
	// Use this for initialization
	void Start () {
        // Spawns one copy regardless of _Instantiate_Zombies.
        Instantiate(_zombie, transform.position, Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
