using UnityEngine;

// Script usado en el prefab de Range detector.
// Es solo facilidad para poder guardar referencias a los materiales de los que hay que cambiar el color y otras cosas visuales.
public class RangeDetectorPrefabComponent : MonoBehaviour
{
    // esfera en la que se ve dentro el color
    public MeshRenderer rangeDetectorMeshRenderer;

    // material de la esfera en la que se ve dentro el color
    public Material rangeDetectorMaterial;
}
