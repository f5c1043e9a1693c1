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
			// The player keeps its Player tag here, so further Attack hits repeat this.
			Instantiate(deathEfPrefab, col2d.transform.position, col2d.transform.rotation);
			col2d.gameObject.GetComponent<Ika_controller>().gameoverFlag = true;
			col2d.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
