using UnityEngine;

/// <summary>
/// Touch or mouse drag spins the garage platform; when nothing is held it eases back into a slow
/// automatic turn.
/// </summary>
public class GaragePlatform : MonoBehaviour {
    private Vector3 newRot;
    private Vector3 posClicked;
    private float timeClicked;
    float lastAccZ = 0.01f;
    public static bool freeze = false;

    void Update() {
        if (freeze) {
            return;
        }
        if (Input.GetMouseButton(0) && Input.touchCount == 0) {
            // A mouse drags by its movement since the last frame.
            newRot = new Vector3(0, -(Input.mousePosition.x - posClicked.x) * .05f);
        } else if (Input.GetMouseButton(0)) {
            // GetMouseButton(0) also becomes true from touch, so touch 0 is read here.
            if (Input.GetTouch(0).phase == TouchPhase.Moved) {
                newRot = new Vector3(0, -Input.GetTouch(0).deltaPosition.x * .05f);
            }
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                newRot = Vector3.zero;
            }
        } else {
            // Without input the drag spin loses 1% each frame, and a small Time.deltaTime-based
            // turn is added.
            newRot = newRot * .99f;
            newRot.y += Time.deltaTime / 2;
        }
        transform.Rotate(newRot);
        posClicked = Input.mousePosition;
    }
}
