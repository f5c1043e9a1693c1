/*
 * Tiles 100 copies of the background prefab in a row, starting 5 units left of this object, each
 * placed one sprite width after the previous one and parented here.
 */
using UnityEngine;

public class BackGroundCreator : MonoBehaviour {
    public GameObject backGroundPrefab;
    void Start(){
        Vector3 pos = new Vector3 (-5f, 0, 0);
        for (int i = 0; i < 100; i++) {
            GameObject backGround = Instantiate (backGroundPrefab, this.transform.position + pos, this.transform.rotation);
            backGround.transform.SetParent (this.transform);
            pos += new Vector3 (backGround.GetComponent<SpriteRenderer>().bounds.size.x, 0, 0);
        }
    }

    void Update() {
    }
}
