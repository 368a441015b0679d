// Stand-in for the weapon package's WeaponBase: the base of projectile movers.
using UnityEngine;

/// <summary>
/// Base of the game's projectile movers. RigidbodyProjectile: the projectile flies by its own
/// physics, so the mover only turns it to face its velocity instead of driving it.
/// </summary>
public class WeaponBase : MonoBehaviour
{
    public bool RigidbodyProjectile;
}
