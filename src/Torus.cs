/*
 * On any collision, plays this object's audio and snaps it to the struck collider's position. It
 * then moves the rigidbody tagged Torus controller to the same spot and shifts the main camera by
 * the distance that controller travelled.
 */
using UnityEngine;

public class Torus : MonoBehaviour
{

    private Rigidbody _controller;

    public void Awake()
    {
        // Looks up the controller by tag; if no object has that tag, the lookup returns null and
        // reading rigidbody throws.
        _controller = GameObject.FindGameObjectWithTag("Torus controller").rigidbody;
    }

    public void OnCollisionEnter(Collision collision)
    {
        audio.Play();
        rigidbody.isKinematic = true;
        collider.isTrigger = true;
        transform.position = collision.collider.transform.position;

        rigidbody.isKinematic = false;
        collider.isTrigger = false;

        var lastPosition = _controller.transform.position;
        _controller.transform.position = collision.collider.transform.position;

        // Moving the camera by the controller's displacement keeps the camera's offset to the
        // controller unchanged; for example, a jump from (0,0,0) to (2,0,1) moves the camera by
        // (2,0,1) too.
        var directionMove = _controller.transform.position - lastPosition;
        Camera.main.transform.Translate(directionMove, Space.World);
    }
}
