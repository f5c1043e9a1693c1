using UnityEngine;

public class dust : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D col2d)
    {
        // Only objects tagged Attack are removed; others pass through.
        if (col2d.gameObject.tag == "Attack")
        {
            Destroy(col2d.gameObject);
        }
    }
}
