using UnityEngine;

/// <summary>
/// Same motion as MoverBullet, but with no homing, no damage and no explosion. It only flies until
/// Lifetime runs out.
/// </summary>
public class MoverBulletShootgun : WeaponBase {
	
	public int Lifetime; 
	public float Speed = 80f;
	public float SpeedMax = 80f; 
	public float SpeedMult = 1f; 
	public float Damping = 3f; 
	
	// Use this for initialization
	void Start () {

		Destroy (gameObject, Lifetime); // уничтожаем снаряд по времени жизни
	}
	
	void FixedUpdate () {
		if (!rigidbody)
			return;
		// Without a physics projectile, velocity is forced along forward every step. With one, the
		// shell is turned to face its velocity.
		if (!RigidbodyProjectile)
			rigidbody.velocity = transform.TransformDirection(Vector3.forward * Speed); // задает скорость по направлению взгляда
		else
		{
			if (rigidbody.velocity.normalized != Vector3.zero)
				transform.forward = rigidbody.velocity.normalized; // задает направление взгляда
		}
		
		if (Speed < SpeedMax) // ускоряемся
			Speed += SpeedMult * Time.fixedDeltaTime;
	}
	
}
