/*
 * Keeps the first object with this component alive across scene loads; any later copy, such as one
 * from a reloaded scene, destroys itself.
 */
using UnityEngine;

public class Singleton : MonoBehaviour
{
    private static bool existsInstance = false;

    private void Awake()
    {
        if (existsInstance)
        {
            Destroy(this.gameObject);
        }
        else {
            existsInstance = true;
            DontDestroyOnLoad (this.gameObject);
        }
    }
}
