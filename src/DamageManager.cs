using UnityEngine;

public class DamageManager : MonoBehaviour
{

		public AudioClip[] HitSound;
		public GameObject Effect;
		public int HP = 100;

		// Use this for initialization
		void Start ()
		{
		}

		public  void  ApplyDamage (int damage)
		{
			// Once HP is zero or below, further hits are ignored.
			if (HP <= 0)
					return;
		
			if (HitSound.Length > 0) {
					AudioSource.PlayClipAtPoint (HitSound [Random.Range (0, HitSound.Length)], transform.position);
			}

			HP -= damage;
			if (HP <= 0) {
					Dead ();
			}
		}

		private void Dead ()
		{
		
				if (Effect) {
						Instantiate (Effect, transform.position, transform.rotation);
			}
		
			Destroy(gameObject);
		}
}
