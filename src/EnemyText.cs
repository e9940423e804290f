/*
 * Each frame copies the static GameManager counters into two UI texts: Remiang_enemy shows
 * _enemiesToBeKilled, Totl_enemy shows _enemiesKilled.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyText : MonoBehaviour {
    public Text Totl_enemy;
    public Text Remiang_enemy;
    public PlayerWeapons _plyweapons;

    void Start()
    {
        if(!_plyweapons)
        {
            _plyweapons = GameObject.FindGameObjectWithTag("gun").GetComponent<PlayerWeapons>();
        }
    }
    void Update()
    {
        
        Remiang_enemy.text = GameManager._enemiesToBeKilled.ToString();
        Totl_enemy.text = GameManager._enemiesKilled.ToString();
        
        
    }
    
}
