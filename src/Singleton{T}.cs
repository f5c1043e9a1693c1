/*
 * Generic persistent singleton: Instance caches the first T found in the scene and logs when none
 * exists. Awake keeps that object across scene loads and destroys any other copy.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
    protected static T instance ;
    public static T Instance {
        get {
            if (instance == null) {
                instance = (T)FindObjectOfType (typeof(T)) ;
                if (instance == null) {
                    Debug.Log ("An instance of " + typeof(T) + " is needed in the scene, but there is none.") ;
                }
            }
            
            return instance ;
        }
    }

    void Awake ()
    {
        onAwake () ;
    }

    public virtual void onAwake() {
        // Compares against the cached or first-found T, so which duplicate survives depends on
        // that lookup.
        if (this != Instance) {
            Destroy (this.gameObject) ;
            return ;
        }
        
        DontDestroyOnLoad (this.gameObject) ;
    }
}
