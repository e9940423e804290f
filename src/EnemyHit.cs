using UnityEngine;


public class EnemyHit : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only logs hits from particle collisions.
    /// </summary>
    void OnParticleCollision()
    {
        print("Collision");
        
    }
}
