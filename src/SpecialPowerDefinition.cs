using UnityEngine;
using LitJson;

/// <summary>
/// Data for one special power. The prefab and audio clip are loaded lazily by name from Resources
/// and cached on first access.
/// </summary>
public class SpecialPowerDefinition
{
    public float cooldown;          // Segundos que tiene que esperar antes de recargar el uso del poder especial.
    public float duration = 0f;     // Tiempo que esta activo el efecto del poder especial (También puede significar radio).
    public int quantity;            // Unidades (Torres) que se añaden (si el poder lo hace, sino, no tiene que estar)
    public string id;				// Identificador
    public string asset2d;          // Nombre del icono en la carpeta de Sprite
    public string prefabName;		// Nombre del prefab de la carpeta 'Resources'.
    public string audioClipName;	// Nombre del efecto de sonido en la carpeta 'Resources'.
    public bool draggable = true;	// El poder especial se arrastra hasta desplegarse
    public SpecialPowerButtonBehaviour button;
    
    GameObject _prefab;
    AudioClip _audioClip;
    
    public GameObject prefab
    {
        get
        {
			// A null here means either not loaded yet or a failed load, so a missing prefab
			// triggers Resources.Load again on every access.
			if (_prefab == null)
			{
				_prefab = (Resources.Load(prefabName, typeof(GameObject)) as GameObject);
			}
			return _prefab;
        }
    }

    public AudioClip audioClip
    {
        get
        {
            // Same lazy cache as the prefab: a clip name that fails to load is retried on every
            // access.
            if (_audioClip == null) 
            {
                _audioClip = Resources.Load<AudioClip>(audioClipName);
            }
            return _audioClip;
        }
    }
}
