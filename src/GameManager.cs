using UnityEngine;

public class GameManager : MonoBehaviour {

    public static int _enemiesKilled = 0;
    public static int _playerHealth;
    public static int _enemiesToBeKilled;
    public static bool _PlayCOtrol;
    public static bool _playerdie;
    public static bool _levelload;
	// Use this for initialization
	void Start () {
        ResetData();
	}
	
	// Update is called once per frame
	void Update ()
    {
      
	}

    /// <summary>
    /// Only kills and flags are reset; health and enemies left keep their values.
    /// </summary>
    void ResetData()
    {
        _enemiesKilled = 0;
        _PlayCOtrol = false;
        _levelload = false;
    }
}
