using UnityEngine;

public class Instantiate : MonoBehaviour {
    public int _Instantiate_Zombies;
    public Transform _zombie;
	// Use this for initialization
	void Start () {
        // Spawns _Instantiate_Zombies copies.
        for (int i = 0; i < _Instantiate_Zombies; i++)
            Instantiate(_zombie, transform.position, Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update ()
    {
	}
}
