using UnityEngine;

public class enemysecltion2n : MonoBehaviour {
	public GameObject enemies;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Matches exactly five kills; enemies stay active once shown.
		if (GameManager._enemiesKilled == 5)
		{
			enemies.SetActive(true);
		}
	}
}
