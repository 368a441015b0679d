// Stand-in for the weapon package's DamageBase: what a damaging projectile or beam carries.
using UnityEngine;

/// <summary>
/// Base of the game's damage dealers: the effect spawned on impact, the damage dealt, and the tag
/// of what it may hurt.
/// </summary>
public class DamageBase : MonoBehaviour
{
    public GameObject Effect;
    public int Damage = 20;
    public string TargetTag;
}
