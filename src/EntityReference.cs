using UnityEngine;

// Script de referencia para personajes, es util para asi poder encontrar a las entidades a traves de colliders que no son entidades
public class EntityReference : MonoBehaviour
{
    public GameObject entityGameObject;

    public EntityReference()
    {

    }
}
