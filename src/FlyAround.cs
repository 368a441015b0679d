/*
 * Each frame, moves and turns this object by the SpaceNavigator's current translation and
 * rotation. The translation is applied in the object's own space.
 */
using UnityEngine;

public class FlyAround : MonoBehaviour
{
    public bool HorizonLock = true;

    public void Update()
    {
        // This is done to translate along the object rotation.

        transform.Translate(SpaceNavigator.Translation, Space.Self);

        if (HorizonLock)
        {
            // Applies yaw about world up and pitch about local right, so any roll in the input is
            // dropped. The radian results are converted to degrees.
            transform.Rotate(Vector3.up, SpaceNavigator.Rotation.Yaw()*Mathf.Rad2Deg, Space.World);
            transform.Rotate(Vector3.right, SpaceNavigator.Rotation.Pitch()*Mathf.Rad2Deg, Space.Self);
        }
        else
        {
            transform.Rotate(SpaceNavigator.Rotation.eulerAngles, Space.Self);
        }
    }
}
