/*
 * Builds a detector's working parts. It deletes the detector's children and creates a trigger
 * capsule whose ColliderListener forwards enter and exit events back to the detector. When asked,
 * it also has the detector show its range visuals.
 */
using UnityEngine;

// creador dinamico de partes del RangeDetector, es un singleton
public class RangeDetectorComponentFactory : DisposableSingleton<RangeDetectorComponentFactory>
{
    public GameObject rangePrefab;
    public GameObject tilePrefab;

    public void ConfigureDetector(float radius, RangeDetector rangeDetector, bool isVisible, Color defaultColor = default(Color))
    {
        // borramos todos los hijos del detector
        rangeDetector.transform.DestroyChildren();

        //creamos el contenedor de los trigger colliders
        GameObject colliderListenerContainer = new GameObject();
        colliderListenerContainer.AddComponent<ColliderListener>();
        colliderListenerContainer.GetComponent<ColliderListener>().rangeDetector = rangeDetector;
        colliderListenerContainer.AddComponent<CapsuleCollider>();
        // Unity sends trigger messages only when one collider of a pair has a Rigidbody; being
        // kinematic and gravity-free, this one is not moved by physics.
        var rigidBody = colliderListenerContainer.AddComponent<Rigidbody>();
		rigidBody.isKinematic = true;
		rigidBody.useGravity = false;
        colliderListenerContainer.name = "CapsuleColliderListener";

        // hacemos el gigantesco collider gigantesco
        CapsuleCollider rangeCollider = colliderListenerContainer.GetComponent<CapsuleCollider>();
        rangeCollider.transform.localScale = Vector3.one * radius * 2;
        rangeCollider.height = 5;
        rangeCollider.isTrigger = true;

        // Assigning transform.parent keeps the world scale set above, so the capsule's size
        // doesn't take on the detector's own scale.
        colliderListenerContainer.transform.parent = rangeDetector.transform;
        colliderListenerContainer.transform.localPosition = Vector3.zero;

        if(isVisible)
        {
            rangeDetector.ShowRangeIndicator(radius, defaultColor);
        }
    }
}
