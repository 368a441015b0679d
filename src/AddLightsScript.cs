/*
 * Hides the object named LightsContainer at start, then re-enables it two seconds later through
 * Invoke.
 */
using UnityEngine;
using UnityEngine.UI;


public class AddLightsScript : MonoBehaviour
{
    GameObject lights;
	
	void Start ()
    {
        lights = GameObject.Find("LightsContainer");
        lights.SetActive(false); 
        Invoke("SpawnLights", 2f);
	}

    void SpawnLights()
    {
        lights.SetActive(true);
    }
}
