using UnityEngine;

public class shot : MonoBehaviour {
    public GameObject deathEfPrefab;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter2D(Collider2D col2d)
    {
        // The projectile's own tag decides its side: PlayerAttack destroys enemies, Attack kills
        // the player.
        if (gameObject.tag == "PlayerAttack" && col2d.tag == "Enemy")
        {
            Instantiate(deathEfPrefab, col2d.transform.position, col2d.transform.rotation);
            Destroy(col2d.gameObject);
        }

        if (gameObject.tag == "Attack" && col2d.tag == "Player")
        {
			// Untagging the player stops further Attack hits from repeating this.
			Instantiate(deathEfPrefab, col2d.transform.position, col2d.transform.rotation);
			col2d.gameObject.GetComponent<Ika_controller>().gameoverFlag = true;
			col2d.GetComponent<SpriteRenderer>().enabled = false;
			col2d.gameObject.tag = "Untagged";
        }
    }
}
