/*
 * Swings this sight line around its parent's position at 45 degrees per second about its own
 * forward axis, with a positive angle for Up and a negative one for Down; holding both keys
 * cancels out.
 */
using UnityEngine;

public class BulletLine : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            transform.RotateAround(transform.parent.position, transform.forward, 45f * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {  
            transform.RotateAround(transform.parent.position, transform.forward, - 45f * Time.deltaTime);
        }
    }
}
