/*
 * Singleton that slides the camera toward the last hit platform's x plus offset, at speed units
 * per second, while moveCamera is set. It keeps y and z unchanged and also runs in edit mode.
 */
using UnityEngine;
[ExecuteInEditMode]
public class CameraMovement : MonoBehaviour {
    public static CameraMovement instance;
    public Camera mainCamera;
    public float offset = 4f;
    public bool moveCamera;
    public float speed;
    float b2PositionX;
    private void Awake() {
        if (instance == null)
        {
            instance = this;
        }
    }
    public void SetSuccessfullyHitB2Position(float value) {
        b2PositionX = value;
    }
    public void MoveCamera(bool value) {
        moveCamera = value;
    }
	
	// Update is called once per frame
	void Update () {
        if (moveCamera) {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(b2PositionX + offset, transform.position.y, transform.position.z), speed * Time.deltaTime);
        }
       
    }
}
