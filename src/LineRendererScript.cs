/*
 * Singleton that draws a dotted line from origin to target every frame. It tiles the texture by
 * distance and scrolls it over time. GenerateRaycast casts to the right against the Water layer
 * only. When it hits a building, it passes that BuildingScript to Movementscript and moves the
 * laser tip to half the hit distance.
 */
using UnityEngine;

public class LineRendererScript : MonoBehaviour {
    public static LineRendererScript instance;
    public LineRenderer dottedLine;
    public Transform origin;
    public Transform target;
    public float multipler;
    public Transform raycastOrigin;
    public GameObject tipOfLaser;
    private void Awake() {
        if (instance == null)
        {
            instance = this;
        }
    }
    // Use this for initialization
    void Start () {
        dottedLine = GetComponent<LineRenderer>();
        dottedLine.enabled = true;

    }
    public void EnableDottedLine() {
        dottedLine.enabled = true;
    }
    public void DisableDottedLine() {
        dottedLine.enabled = false;
    }

    public void GenerateRaycast() {
        RaycastHit2D hit = Physics2D.Raycast(raycastOrigin.position, Vector2.right, Mathf.Infinity, 1 << LayerMask.NameToLayer("Water"));
        if(hit.collider != null) {
            if(hit.collider.gameObject.tag == "Building") {
                Movementscript.instance.SetBuildingScript( hit.collider.gameObject.GetComponent<BuildingScript>());
                float distance = Vector3.Distance(hit.point, transform.position) / 2.0f;
                // Example: a hit 10 units away puts the tip 5 units from this object, along the
                // direction the tip already pointed.
                tipOfLaser.transform.position= (tipOfLaser.transform.position - transform.position).normalized * distance + transform.position;
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
        dottedLine.SetVertexCount(2);
        dottedLine.SetPosition(0, origin.transform.position);
        dottedLine.SetPosition(1, target.transform.position);
        float distance = Vector3.Distance(origin.position, target.position);

        // Scaling tiling by length times multipler keeps each dash the same size however long the
        // line gets.
        dottedLine.material.mainTextureScale = new Vector2(distance * multipler, 1);
        dottedLine.material.SetTextureOffset("_MainTex", new Vector2(-Time.timeSinceLevelLoad * 4, 0));
    }
}
