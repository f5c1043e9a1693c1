/*
 * Title screen: resets PlayState's life count to 5, then waits for C, Z or X to set charaKind to 0
 * (roller), 1 (charger) or 2 (shooter) and load Stage1.
 */
using UnityEngine;

public class TitleGC : MonoBehaviour {
    private GameObject playState;

	void Start () {
        playState = GameObject.Find("PlayState");
        playState.GetComponent<PlayState>().life = 5;
	}
	
	void Update () {
        if (Input.GetKey(KeyCode.C))
        {
            playState.GetComponent<PlayState>().charaKind = 0;
            Application.LoadLevel("Stage1");
        }

        if (Input.GetKey(KeyCode.Z))
        {
            playState.GetComponent<PlayState>().charaKind = 1;
            Application.LoadLevel("Stage1");
        }

        if (Input.GetKey(KeyCode.X))
        {
            playState.GetComponent<PlayState>().charaKind = 2;
            Application.LoadLevel("Stage1");
        }
    }
}
