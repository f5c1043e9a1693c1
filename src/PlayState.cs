using UnityEngine;
using UnityEngine.UI;

public class PlayState : Singleton<PlayState> {

	public int charaKind;

	public int checkPoint;

	/// <summary>
	/// Lives start at five.
	/// </summary>
	public int life = 5;

	// Use this for initialization
	void Awake () {
		// Keeps the first copy across scene loads so lives and checkpoint persist; onAwake destroys
		// later copies.
		onAwake ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
