using UnityEngine;

public class SmoothFollow2 : MonoBehaviour
{

    // The target we are following
    public Transform target;
    // The distance in the x-z plane to the target
    public float distance = 3.0f;
    // the height we want the camera to be above the target
    public float height = 3.0f;


    public float damping = 5.0f;
    public bool smoothRotation = true;
    public bool followBehind = true;
    public float rotationDamping = 10.0f;

    // Update is called once per frame
    public void Update()
    {
        Vector3 wantedPosition;
        if (followBehind)
        {
            // This point is height above and distance behind the target, in the target's local
            // space. The else branch puts it in front instead.
            wantedPosition = target.TransformPoint(0, height, -distance);
        }
        else
        {
            wantedPosition = target.TransformPoint(0, height, distance);
        }

        // At 60 fps with damping 5, each frame covers about 8% of the remaining gap. Lerp clamps
        // at 1, so long frames snap.
        transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime*damping);

        if (smoothRotation)
        {
            // Using target.up makes the camera roll with the target. target must be assigned.
            Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
            transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime*rotationDamping);
        }
        else transform.LookAt(target, target.up);
    }
}
