/*
 * Finish destroys the game object this component sits on; it is public so other code can call it.
 */
using UnityEngine;

public class OnAnimationFinish : MonoBehaviour {

	public void Finish()
	{
		Destroy (gameObject);
	}
}
