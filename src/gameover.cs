/*
 * Kill zone: a Player-tagged object entering its trigger gets a death effect and is hidden. It is
 * also untagged so it cannot trigger again, and its Ika_controller switches to game over.
 */
using UnityEngine;

public class gameover : MonoBehaviour
{
	public GameObject deathEfPrefab;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnTriggerEnter2D(Collider2D collider2d)
	{
		if (collider2d.gameObject.tag == "Player") {
			Instantiate(deathEfPrefab, collider2d.transform.position, collider2d.transform.rotation);
			collider2d.gameObject.GetComponent<Ika_controller>().gameoverFlag = true;
			collider2d.GetComponent<SpriteRenderer>().enabled = false;
			collider2d.gameObject.tag = "Untagged";
		}
	}
}
