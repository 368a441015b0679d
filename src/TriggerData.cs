using UnityEngine;

/// <summary>
/// Sits on the parent of a destroyable target. The parent's inactive children are what is left
/// once the target is gone (wreck, effects); ExecuteDynamicObject shows them and throws the loose
/// pieces away from the parent.
/// </summary>
public class TriggerData : MonoBehaviour
{
    public float explosionForce = 1000f;
    public float explosionRadius = 20f;

    public void ExecuteDynamicObject()
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
                continue;
            child.gameObject.SetActive(true);
            Rigidbody piece = child.GetComponent<Rigidbody>();
            if (piece != null)
                piece.AddExplosionForce(explosionForce, transform.position, explosionRadius, 1f);
        }
    }
}
