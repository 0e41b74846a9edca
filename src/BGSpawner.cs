/*
 * Recycles background and grass-line pieces to extend the scenery to the right. Start finds every
 * tagged piece and records the largest x of each set. When the rightmost piece enters this
 * trigger, every inactive piece of that set is placed past it, one collider width apart, and
 * reactivated. The tracked x then moves to the last placed piece.
 */
using UnityEngine;
public class BGSpawner : MonoBehaviour {
    public GameObject[] backgrounds;
    public GameObject[] grassLines;
    float lastX;
    float lastGrassX;
    private void Start() {
        backgrounds = GameObject.FindGameObjectsWithTag("Background");
        // Start needs at least one object with each tag in the scene, since both searches read
        // index 0.
        lastX = backgrounds[0].transform.position.x;
        for (int i = 0; i < backgrounds.Length; i++)
        {
            if (lastX < backgrounds[i].transform.position.x) {
                lastX = backgrounds[i].transform.position.x;
            }
        }


        grassLines = GameObject.FindGameObjectsWithTag("GrassLine");
        lastGrassX = grassLines[0].transform.position.x;
        for (int i = 0; i < grassLines.Length; i++) {
            if (lastGrassX < grassLines[i].transform.position.x) {
                lastGrassX = grassLines[i].transform.position.x;
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D target) {
        if (target.tag == "Background") {
            // Only the rightmost piece spawns more. Example: lastX 100, width 50 and two inactive
            // pieces place them at 150 and 200, and lastX becomes 200.
            if (target.transform.position.x == lastX) {
                //spawn
                Vector3 newPosition = target.transform.position;
                // The piece's collider is cast to BoxCollider2D, and its width sets the spacing.
                float width = ((BoxCollider2D)target).size.x;
                for (int i = 0; i < backgrounds.Length; i++) {
                    if (!backgrounds[i].activeInHierarchy)
                    {
                        newPosition.x += width;
                        lastX = newPosition.x;
                        backgrounds[i].transform.position = newPosition;
                        backgrounds[i].SetActive(true);
                    }
                }
            }
        }
        else if(target.gameObject.tag == "GrassLine") {
            if (target.transform.position.x == lastGrassX) {
                //spawn
                Vector3 newPosition = target.transform.position;
                float width = ((BoxCollider2D)target).size.x;
                for (int i = 0; i < grassLines.Length; i++) {
                    if (!grassLines[i].activeInHierarchy) {
                        newPosition.x += width;
                        lastGrassX = newPosition.x;
                        grassLines[i].transform.position = newPosition;
                        grassLines[i].SetActive(true);
                    }
                }
            }
        }
       
    }
    void Update () {
	}
}
