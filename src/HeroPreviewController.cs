/*
 * Shows one fixed hero prefab under this object on Start, after initializing the entity definition
 * factory.
 */
using UnityEngine;

public class HeroPreviewController : MonoBehaviour {
	public GameObject container;

    private void Start()
    {
        Debug.Log("HeroPreviewController");
        Singleton<EntityDefinitionFactory>.instance.Initialize();
        this.GeneratePreview();
    }

    private void Update()
    {
    }

    private void GeneratePreview()
    {
        // Loaded from Resources by the AssetName of the hero keyed "1001100001".
        GameObject original = (GameObject)Resources.Load(DataModel.current.Heroes["1001100001"].AssetName, typeof(GameObject));

        Quaternion rotation = Quaternion.Euler(270.0f, 0.0f, 0.0f);
        GameObject go = (GameObject)GameObject.Instantiate(original, Vector3.zero, rotation);
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        SetLayerRecursively(go, gameObject.layer);
    }

    private void SetLayerRecursively(GameObject go, int layerNumber)
    {
        // Including inactive objects and the root, so the whole preview shares this layer.
        foreach (Transform trans in go.GetComponentsInChildren<Transform>(true))
        {
            trans.gameObject.layer = layerNumber;
        }
    }
}
