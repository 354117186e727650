/*
 * Gives each component type T one static instance, found lazily with FindObjectOfType and set back
 * to null when a component is destroyed, so the next access searches the scene again. Awake
 * registers through that getter and logs an error if another instance is already set.
 */
using UnityEngine;

public class DisposableSingleton< T > : MonoBehaviour where T : class
{
    protected static T _instance = null;

    static DisposableSingleton() {
    }

    public static T instance {
        get {
            if (_instance == null){
                _instance = FindObjectOfType(typeof(T)) as T;
            }
            return _instance;
        }

    }

	public static void Instantiate(){
		_instance = instance;
	}

	# region Monobehaviour life cycle
	void Awake() {
	    if ((object)_instance == this) {
	        return;
	    }
	    
	    if (_instance != null) {
	        Log.Error("{0}: There are two instances of {0}", typeof(T));
	    }
	    Instantiate();
	}
	# endregion

	#region Instance variable cleanup
	void OnDestroy(){
		_instance = null;
	}
	# endregion
}
