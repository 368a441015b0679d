/*
 * Runs a physics car's damage and life cycle. Each physics step it stores the current input, then
 * casts lines from a damage origin to each active child of a destination marker, draining shield
 * and then life while any line is blocked. Setup runs as a coroutine that waits until the marker
 * children and the game status exist, and only then subscribes to object-destroy notices. Life,
 * shield and tutorial events are static and shared by all cars, while death, finish and cooldown
 * events belong to each instance. Life, shield and the dead flag live in static LevelController
 * fields, so damage from any source lands in the same totals.
 */
using UnityEngine;
using System.Collections;

public abstract class GenericCar : MonoBehaviour, ICar {

	public event CarIsDead onCarIsDead;
	public event FinishReached onFinishReached;
	public static event LifeChanged onLifeChanged;
	public static event ShieldChanged onShieldChanged;
	public event CooldownChanged onCooldownChanged;
	public event SecondCooldownChanged onSecondCooldownChanged;
	public static event NextTutorial onNextTutorial;

	/// <summary>
	/// Replaced by reference in Move, so it ends up sharing the input controller's live UserInput
	/// object rather than holding a copy.
	/// </summary>
	internal UserInput inputReader = new UserInput();
	protected Rigidbody carRigidbody;
	protected Transform centerOfMass;
	/// <summary>
	/// Seconds of blocked line casts; set back to zero whenever a checked line is clear.
	/// </summary>
	private float timeDamage = 0;
	protected Transform rayCastDamageOrigin;
	protected Transform rayCastDamageDestination;
	private Vector3 lifeTextPos;
	private Vector3 coinsTextPos;
	private Vector3 timeTextPos;
	private Vector3 XPTextPos;
	protected GameStatus gameStatus;
	internal bool objectFound = false;
	internal Transform objectForHit;
	public static bool tutorialTrigger = false;
	/// <summary>
	/// Chooses the input source in FixedUpdate: when set, the car adds and reads its own
	/// PlayerInputController instead of the level's.
	/// </summary>
	public static bool autoAccelerate = false;
	private PlayerInputController playerInputController;

	public virtual void Move(UserInput input) {
		// Once the car is dead, input is no longer stored and no further line-cast damage is
		// applied.
		if (!LevelController.carDead) {
			inputReader = input;
			CheckCollisions ();
		}
	}

	#region Events

	public void TriggerNextTutoriaEvent(PopupNames popup) {
		if (onNextTutorial != null) {
			onNextTutorial (popup);
		}
	}

	public void TriggerCarIsDeadEvent() {
		if (onCarIsDead != null) {
			onCarIsDead ();
		}
	}

	public void TriggerFinishReachedEvent() {
		if (onFinishReached != null) {
			onFinishReached ();
		}
	}

	public static void TriggerLifeChangedEvent(float currentLife) {
		if (onLifeChanged != null) {
			onLifeChanged (currentLife);
		}
	}

	public static void TriggerShieldChangedEvent(float currentShield) {
		if (onShieldChanged != null) {
			onShieldChanged (currentShield);
		}
	}

	public void TriggerCooldownChangedEvent(float cooldown) {
		if (onCooldownChanged != null) {
			onCooldownChanged (cooldown);
		}
	}

	public void TriggerSecondCooldownChangedEvent(float secondCooldown) {
		if (onSecondCooldownChanged != null) {
			onSecondCooldownChanged (secondCooldown);
		}
	}

	#endregion Events

	public virtual void Start() {
		tutorialTrigger = false;
		StartCoroutine (InitializeCar ());
	}

	private void FixedUpdate () {
		if (!autoAccelerate) {
			Move(LevelController.Instance.GetPlayerInputController().GetInput());
		} else {
			Move (playerInputController.GetInput ());
		}
	}

	private IEnumerator InitializeCar() {
		if (autoAccelerate) {
			playerInputController = this.gameObject.AddComponent<PlayerInputController> ();
		}

		carRigidbody = transform.GetComponent<Rigidbody>();
		
		centerOfMass = transform.FindChild ("CenterOfMass");
		// Moves the physics pivot to the CenterOfMass child's local position; without that child
		// this line throws.
		carRigidbody.centerOfMass = centerOfMass.localPosition;

		rayCastDamageOrigin = transform.FindChild("RayCastDamageOrigin");
		while(rayCastDamageOrigin == null) {
			rayCastDamageOrigin = transform.FindChild("RayCastDamageOrigin");
			Debug.LogError("RayCastDamageOrigin Not Found");
			yield return null;
		}

		rayCastDamageDestination = transform.FindChild("RayCastDamageDestination");
		while(rayCastDamageDestination == null) {
			rayCastDamageDestination = transform.FindChild("RayCastDamageDestination");
			Debug.LogError("RayCastDamageDestination Not Found");
			yield return null;
		}
		
		gameStatus = GameManager.Instance.GetGameStatus();
		while (gameStatus == null) {
			Debug.LogError("gameStatus Not Found");
			gameStatus = GameManager.Instance.GetGameStatus();
			yield return null;
		}

		timeDamage = 0;
		// Subscribed only after setup completes; OnDestroy removes it so the static event keeps no
		// reference to a destroyed car.
		TriggerEvent.onObjectDestroy += ObjectForHitOutOftarget;
	}

	private void OnDestroy() {
		TriggerEvent.onObjectDestroy -= ObjectForHitOutOftarget;
	}

	private void ObjectForHitOutOftarget () {
		objectFound = false;
		objectForHit = null;
	}

	private void CheckCollisions() {
		RaycastHit hit;

		// Each active destination child is one line cast from the origin, and inactive ones are
		// skipped. Every blocked line costs 15 per second scaled by Time.deltaTime, so two blocked
		// lines at a 0.02 s step cost 0.6 per step. The last active line checked decides
		// WheelCar.takeDamage and whether timeDamage resets.
		for(int i=0; i < rayCastDamageDestination.childCount; i++) {
			if(rayCastDamageDestination.GetChild(i).gameObject.activeInHierarchy) {
				if (Physics.Linecast(rayCastDamageOrigin.position, rayCastDamageDestination.GetChild(i).position, out hit, 1 << LayerMask.NameToLayer("T4MObj") | 1 << LayerMask.NameToLayer("Default"))) { //Layers of objects who can hurt the car
					timeDamage += Time.deltaTime;
					ApplyDamage(15 * Time.deltaTime);
					WheelCar.takeDamage = true;
					WheelCar.flip = false;
				} else {
					timeDamage = 0;
					WheelCar.takeDamage = false;
				}
			}
		}
	}

	/// <summary>
	/// Shield absorbs damage first; overflow goes to life. A hit that takes life to zero or below
	/// kills, whichever branch took it.
	/// </summary>
	public void ApplyDamage(float damage) {
		if(!LevelController.stopCar) {
			if(LevelController.carShield > 0) {
				if(LevelController.carShield >= damage) {
					LevelController.carShield -= damage;
					TriggerShieldChangedEvent(LevelController.carShield);
				} else {
					// Example: shield 10 and damage 15 leave 5 to take from life, then the shield
					// drops to 0.
					LevelController.carLife -= (damage - LevelController.carShield);
					TriggerLifeChangedEvent(LevelController.carLife);
					LevelController.carShield = 0;
					TriggerShieldChangedEvent(LevelController.carShield);
				}
			} else {
				LevelController.carLife -= damage;
				TriggerLifeChangedEvent(LevelController.carLife);
			}

			// The carDead check makes death fire once, even if more damage arrives in the same
			// step.
			if(LevelController.carLife <= 0 && !LevelController.carDead) {
				LevelController.carDead = true;
				TriggerCarIsDeadEvent();
				DestroyCar ();
			}
		}
	}
	
	private void DestroyCar () {
		ObjectForHitOutOftarget ();
		Debug.Log ("DestroyCar");
		Destroy (GameObject.Find ("WheelColliders"));
		GameObject wheelParent = GameObject.Find("Wheels");
		// Reparenting the wheels to the car's parent detaches them, so each can fly off on its own
		// Rigidbody.
		wheelParent.transform.parent = transform.parent;
		for(int i = wheelParent.transform.childCount - 1; i >= 0; i--) {
			// The integer Random.Range excludes its upper bound, so each wheel gets a force from
			// 1000 to 1999, with radius 10 and upward modifier 6.
			wheelParent.transform.GetChild(i).gameObject.AddComponent<Rigidbody>().AddExplosionForce(Random.Range(1000, 2000), transform.position, 10, 6);
		}


		transform.rigidbody.AddExplosionForce(100000, transform.position, 10, 6);
		GameObject explosion = (GameObject)Instantiate(Resources.Load("Explosions/Explosion_Fire"));
		explosion.transform.position = GameObject.Find("BodyCollider").transform.position;
	}

	public virtual void SetDamagePoint() { //Used in case you wanna do a physical upgrade to the car
		carRigidbody = transform.GetComponent<Rigidbody>();
		centerOfMass = transform.FindChild ("CenterOfMass");
	}

	//Need to enable collider "Finish" by the end of each level
	public virtual void OnTriggerEnter(Collider other) {
		if (enabled) {
			// Disabling the finish collider keeps the finish event from firing again on a later
			// contact.
			if(other.tag == "Finish") {
				other.enabled = false;
				TriggerFinishReachedEvent ();
				ObjectForHitOutOftarget ();
			}
			// Death only raises the event; it doesn't set LevelController.carDead or call
			// DestroyCar.
			if(other.tag == "Death") {
				TriggerCarIsDeadEvent ();
			}
			// The static flag admits just one tutorial trigger until the next Start. The
			// collider's name picks the popup, and any other name uses up the flag without showing
			// one.
			if (other.tag == "Tutorial" && !tutorialTrigger) {
				other.enabled = false;
				tutorialTrigger = true;
				if ( other.name == "TutorialFire") {
					TriggerNextTutoriaEvent(PopupNames.TutorialFire_Popup);
				}
				if ( other.name == "TutorialTilt") {
					TriggerNextTutoriaEvent(PopupNames.TutorialTilt_Popup);
				}
			}
		}
	}
}
