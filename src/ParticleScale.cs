/*
 * On start, may play one random clip from Sounds, then scales each direct child's legacy particle
 * emitter by particleScale.
 */
using UnityEngine;

public class ParticleScale : MonoBehaviour 
{	
	private GameStatus gameStatus;

	public AudioClip[] Sounds;

	public float particleScale = 1;

	// Use this for initialization
	void Start () 
	{
		gameStatus = GameManager.Instance.GetGameStatus();

		// Needs at least one clip and soundOn set; the int Random.Range excludes its upper bound,
		// so indices run 0 to Length-1, and the attached audio source plays as well.
		if(Sounds.Length > 0 && gameStatus.savedProperties.soundOn)
		{
			AudioSource.PlayClipAtPoint(Sounds[Random.Range(0, Sounds.Length)], transform.position);
			audio.Play();
		}
		
		for (int i = 0; i < transform.childCount; i++) 
		{
			transform.GetChild(i).particleEmitter.maxSize *= particleScale;
			transform.GetChild(i).particleEmitter.worldVelocity *= particleScale;
			transform.GetChild(i).particleEmitter.localVelocity *= particleScale;
			transform.GetChild(i).particleEmitter.rndVelocity *= particleScale;
			transform.GetChild(i).particleEmitter.angularVelocity *= particleScale;
			transform.GetChild(i).particleEmitter.rndAngularVelocity *= particleScale;
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
