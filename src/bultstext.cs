using UnityEngine;
using UnityEngine.UI;

public class bultstext : MonoBehaviour {
	public  Text Totl_bult , remaining_bult;
	public PlayerWeapons _plyweapons;
	void Start ()
	{
		// With no weapon set in the inspector, uses the object tagged "gun".
		if (!_plyweapons)
		{
			//this is the default behavior; if you want to switch it around and start with a different gun, 
			//just change the object being searched for in this conditional
			_plyweapons=GameObject.FindGameObjectWithTag("gun").GetComponent<PlayerWeapons>();
		}
	}
	void  Update (){
		// Read every frame, so the counter follows reloads and weapon switches.
		remaining_bult.text = _plyweapons.CurrentWeaponBehaviorComponent.bulletsLeft.ToString();
		Totl_bult.text = _plyweapons.CurrentWeaponBehaviorComponent.ammo.ToString();
	}
}
