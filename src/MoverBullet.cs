/*
 * A homing shell. Start finds the player's car and a TargetHolder, and two seconds later
 * FindTarget picks a random child of it as the target and shows its mesh. Update turns the shell
 * toward that target, and FixedUpdate drives its velocity. On a collision it spawns an effect and
 * destroys itself, and it damages the car if any player-layer collider lies within
 * ExplosionRadius.
 */
using UnityEngine;

public class MoverBullet : WeaponBase {
	
	public int Lifetime; // время жизни снаряда, если снаряд долетит до конца жизни, то будет уничтожен
	public float Speed = 80f; // начальная скорость
	public float SpeedMax = 80f; // максимальная скорость
	public float SpeedMult = 1f; // множитель для ускорения
	public float Damping = 3f;
	private GameObject target;
	private GameObject targetHolder;
	public bool Explosive;
	public float ExplosionRadius = 20f;
	public float ExplosionForce = 1000f;
	public float Damage = 10f; // урон от снаряда
	public bool HitedActive = true;
	public float TimeActive = 0f;
	
	private GenericCar playerGo;
	GameObject bulletHolder;
	public GameObject Effect;
	int tempRandomChild;
	int playerLayer;
	
	private GameStatus gameStatus;

	// Use this for initialization
	void Start () {
		playerGo = GameObject.Find ("MainCar" + GameManager.Instance.GetGameStatus ().savedProperties.currentCar)?.GetComponent<GenericCar>();

		if (playerGo == null) {
			for (int i =0; i<3; i++) {  
				GameObject go = GameObject.Find ("MainCar" + i);
				if (go) {
					playerGo = go.GetComponent<GenericCar>();
					break;
				}
			}
		}

		if (playerGo == null) {
			Debug.Log ("acuma sigur nu-i nici o masina in scena");
			// Pauses the editor when no car was found, because later hits call playerGo.
			Debug.Break();
		}

		gameStatus = GameManager.Instance.GetGameStatus ();
		playerLayer = LayerMask.NameToLayer ("Player");

		// The shell must sit two levels below an object that has a TargetHolder child.
		targetHolder = transform.parent.parent.FindChild ("TargetHolder").gameObject;
		Invoke("FindTarget", 2);
		Destroy (gameObject, Lifetime); // уничтожаем снаряд по времени жизни
	}
	
	void FindTarget()
	{
		// The integer Random.Range excludes its maximum, so the index runs from 0 to childCount -
		// 1. TargetHolder needs at least one child.
		int randomChild = (int)Random.Range (0, targetHolder.transform.childCount);
		target = targetHolder.transform.GetChild (randomChild).gameObject;
		target.GetComponent<MeshRenderer>().enabled = true;
	}
	
	void FixedUpdate () {
		if (!rigidbody)
			return;
		// RigidbodyProjectile comes from WeaponBase. Without it, velocity is reset each step along
		// forward; with it, physics moves the shell and only its facing follows the velocity.
		if (!RigidbodyProjectile)
			rigidbody.velocity = transform.TransformDirection(Vector3.forward * Speed); // задает скорость по направлению взгляда
		else
		{
			if (rigidbody.velocity.normalized != Vector3.zero)
				transform.forward = rigidbody.velocity.normalized; // задает направление взгляда
		}
		
		// Speed can overshoot SpeedMax by less than one step. For example, Speed 70 with SpeedMult
		// 1 and a 0.02 step gains 0.02 per step. With the defaults, Speed already equals SpeedMax,
		// so it does not change.
		if (Speed < SpeedMax) // ускоряемся
			Speed += SpeedMult * Time.fixedDeltaTime;
	}
	
	public void Active()
	{
		bulletHolder = GameObject.Find ("BulletAndShellHolder");
		// если задан эффект - создаем на месте
		if (Effect)
		{
			GameObject g = (GameObject)GameObject.Instantiate (Effect, transform.position, transform.rotation);
			g.transform.SetParent(bulletHolder.transform);
			Destroy (g, 3f);
		}
			
		// уничтожаем снаряд
		Destroy (gameObject);
	}
	
	void OnCollisionEnter (Collision collision) {

		// Overwritten on every hit: levels 1 to 4 deal 5 and later levels deal 20, so the
		// inspector value of Damage is not what gets applied.
		if(gameStatus.savedProperties.currentLevel < 5) {
			Damage = 5;
		} else {
			Damage = 20;
		}

		// Contact with an object that has this shell's own name is ignored.
		if (collision.gameObject.name != transform.name) {
			if (target) {
				target.GetComponent<MeshRenderer> ().enabled = false;
			}
			// активируем первый раз если попали в что нибудь
			Active ();
			
			// Damage goes to playerGo rather than to the collider found. The return ensures that
			// several player colliders inside the sphere count only once.
			Collider[] colliders = Physics.OverlapSphere (collision.contacts [0].point, ExplosionRadius);
			foreach (Collider nearbyObject in colliders) {
				if (nearbyObject.gameObject.layer == playerLayer) {
					playerGo.ApplyDamage (Damage);
					CameraManagerFollow.cameraShake = true;
					CameraManagerFollow.tempTimeForShake = CameraManagerFollow.timeForShake;
					return;
				}
			}
		}
		return;
	}

	private void Update() {
		// если в направлении взгляда есть цель - то поворачиваемся на нее
		if (target) {
			var rotationright = Quaternion.LookRotation(target.transform.position - transform.transform.position);
			// Turns a fraction of Damping times deltaTime toward the target each frame, so a
			// larger Damping turns faster.
			transform.rotation = Quaternion.Slerp(transform.rotation, rotationright, Time.deltaTime * Damping);
		}
	}
	
}
