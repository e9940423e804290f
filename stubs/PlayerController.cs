// Stand-in for the first-person player-controller package the scripts build on (not in the repo):
// the player's hit points and pick-up state, its input flags and the current weapon's counts.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints = 100;
    public bool pickableitem;
    public InputControl InputComponent;

    public void ApplyDamage(float damage)
    {
        hitPoints -= damage;
    }
}

public class InputControl : MonoBehaviour
{
    public bool useHold;
}

public class PlayerWeapons : MonoBehaviour
{
    public WeaponBehavior CurrentWeaponBehaviorComponent;
}

public class WeaponBehavior : MonoBehaviour
{
    public int bulletsLeft;
    public int ammo;
}
