using System;
using System.Collections;
using UnityEngine;

namespace Maniac.Managers
{
    /// <summary>
    /// Persistent lazy singleton: the first access finds the component in the scene or creates a
    /// GameObject named after T holding it, and keeps that object across scene loads.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T _instance;

        public static T instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = (T)FindObjectOfType(typeof(T));
                    if (_instance == null)
                    {
                        _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                    DontDestroyOnLoad(_instance.gameObject);
                }
                return _instance;
            }
        }

        public void ExecuteAfterCoroutine(IEnumerator routine, Action then)
        {
            StartCoroutine(RunThen(routine, then));
        }

        IEnumerator RunThen(IEnumerator routine, Action then)
        {
            yield return StartCoroutine(routine);
            then();
        }
    }
}
