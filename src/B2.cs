/*
 * Runs one landing platform. It counts collisions, and on the second one it starts the next
 * building. If that second collision is the player, standing clear of the inner trigger, it scores
 * the landing, parents the player to itself and sinks toward y = 0. Once a landing is accepted, it
 * sends its swing point to Movementscript every frame. While the player touches it, it points
 * CameraMovement at its own x.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class B2 : MonoBehaviour {
    public float speed = 2.5f;
    private EdgeCollider2D b2EdgeCollider;
    public Vector3 positionOfBlock;
    private bool move;
    public bool wowCollision;
    private Vector3 playerSwingPosition;
    bool sendTarget;
    public bool start;
    private bool sendOnce = true;
    private bool firstTime = true;

    Transform swingPoint;
    public BouncingBoxColliderScript bBox;
    public int colisionCount;
    public bool playerCollided;
    bool timeSpendAterLanding;
    public GameObject dust;
    public bool isGeniueneCollision;
    B2 b2;

    public InsidePlatformMovementStopper insidePlatformMovementStopper;
    public void IsGeniueneCollision(bool value) {
        isGeniueneCollision = value;
    }
    public Vector3 GetSwingPosition() {
        return playerSwingPosition;
    }

    private void Awake() {
        // Registers this platform's x with BuildingController, so BuildingController.instance must
        // already exist when this Awake runs.
        BuildingController.instance.SetB2Position(CurrentB2Position());
        b2 = gameObject.GetComponent<B2>();
        positionOfBlock = transform.position;
        if (positionOfBlock.y != 0) {
            move = true;
        }
        b2EdgeCollider = gameObject.GetComponent<EdgeCollider2D>();
        swingPoint = gameObject.transform.GetChild(0).transform;
        playerSwingPosition = swingPoint.position;
    }

    private void Start() {
    }
    public float CurrentB2Position() {
        return transform.position.x;
    }
    void StartMakingBuildingAndPlatform() {
        BuildingController.instance.InstantiateBuilding(true);
    }
    void Update() {
        playerSwingPosition = swingPoint.position;
        positionOfBlock = transform.position;
        // While wowCollision is set, a new LandingDelay starts every frame. Each delay that
        // finishes allows exactly one MoveTowards step, because the flag is cleared right after,
        // so the platform sinks toward y = 0 in steps that start 0.2 s after the landing.
        if (wowCollision ) {
            StartCoroutine(LandingDelay());
            if (timeSpendAterLanding) {
                timeSpendAterLanding = false;
                transform.position = Vector3.MoveTowards(transform.position, new Vector2(transform.position.x, 0), speed * Time.deltaTime);
                // sendOnce limits the swing-level notice to a single call, made once the platform
                // has reached y = 0 after an accepted player landing.
                if (Mathf.Approximately(transform.position.y, 0) && playerCollided && colisionCount >= 2 && sendOnce) {
                    Movementscript.instance.SetIsPlatforAtSwingLevel(true);
                    sendOnce = false;
                }
            }
        }
        if (sendTarget) {
            Movementscript.instance.SetTarget(playerSwingPosition);
        }

    }
    IEnumerator LandingDelay() {
        yield return new WaitForSeconds(0.2f);
        timeSpendAterLanding = true;
    }

    private void OnTriggerExit2D(Collider2D col) {
        if (col.tag == "Player") {
            // Once the player has passed out of it, the edge collider stops being a trigger and
            // becomes solid.
            b2EdgeCollider.isTrigger = false;
            Movementscript.instance.ApplyOscilationLimits(true);
        }
    }
    #region Collision Detection
    public void MakeBouncingBoxCollisionCountZero() {
        bBox.collisionCount = 0;
    }

    IEnumerator WaitForPlayerToSwingThroughPlatform() {
        yield return new WaitForSeconds(1f);
    }
    private void OnCollisionEnter2D(Collision2D col) {
        if (col.gameObject.tag == "Player") {
            Movementscript.instance.SetB2AndEdgeCollider2D(b2, b2EdgeCollider);
            playerCollided = true;
        }
        // Counts every collision, whatever its tag; only the value 2 runs the building and landing
        // logic, so later hits do nothing here.
        colisionCount++;
        if (colisionCount == 2) {
            StartMakingBuildingAndPlatform();
            if (col.gameObject.tag == "Player") {

                // notInTrigger is true only while the player is outside
                // InsidePlatformMovementStopper's trigger; a second collision while inside it
                // counts as a failed landing.
                if (insidePlatformMovementStopper.notInTrigger)
                {
                    MusicAndSoundController.instance.PlaySounds(2);
                    isGeniueneCollision = false;
                    bBox.collisionCount = 0;
                    Movementscript.instance.IstMoveToCorrectPosition();
                    Movementscript.instance.StopMoving();
                    CameraMovement.instance.MoveCamera(true);
                    wowCollision = true;
                    Movementscript.instance.gameObject.transform.SetParent(gameObject.transform);
                    sendTarget = true;
                    ScoreSystem.instance.AddToScoreAndDisplay();
                    bBox.ChangeEdgeColiderSize();

                }
                else {
                   MusicAndSoundController.instance.PlaySounds(3);
                    Movementscript.instance.StopMovingWhenUnsuccessfulCollision();
                }
            }

        }
    }

    private void OnCollisionStay2D(Collision2D col) {
        if(colisionCount >= 2) {
            if (col.gameObject.tag == "Player") {
                // While the player rests on an accepted platform, the camera keeps heading for
                // this x and oscillation limits stay off; OnCollisionExit2D turns them back on.
                CameraMovement.instance.SetSuccessfullyHitB2Position(transform.position.x);
                CameraMovement.instance.MoveCamera(true);
                Movementscript.instance.ApplyOscilationLimits(false);
                sendTarget = true;
            }
        }
       
    }
    private void OnCollisionExit2D(Collision2D col) {
        if (col.gameObject.tag == "Player") {
      
            Movementscript.instance.ApplyOscilationLimits(true);
        }

    }
    #endregion 
}
