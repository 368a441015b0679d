// Stand-in for the weapon package's MoverMissile: a missile that flies straight ahead once enabled.
using UnityEngine;

/// <summary>
/// Flies the missile along its forward direction while the component is enabled (a parked
/// missile keeps it disabled until launch). Speed grows by SpeedMult per second up to SpeedMax;
/// the missile is destroyed after Lifetime seconds of flight (0: never). There are no dynamics
/// here, so the transform itself is moved; a Rigidbody, if any, gets the matching velocity.
/// </summary>
public class MoverMissile : WeaponBase
{
    public float Speed = 80f;
    public float SpeedMax = 80f;
    public float SpeedMult = 1f;
    public float Lifetime = 10f;

    private float flightTime;

    void FixedUpdate()
    {
        float step = Time.fixedDeltaTime;
        Vector3 velocity = transform.forward * Speed;
        transform.position = transform.position + velocity * step;
        Rigidbody body = GetComponent<Rigidbody>();
        if (body)
        {
            body.velocity = velocity;
        }

        if (Speed < SpeedMax)
        {
            Speed = Mathf.Min(Speed + SpeedMult * step, SpeedMax);
        }

        flightTime += step;
        if (Lifetime > 0f && flightTime >= Lifetime)
        {
            Destroy(gameObject);
        }
    }
}
