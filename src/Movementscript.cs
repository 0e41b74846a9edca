/*
 * Drives the player's swing cycle: walking along the current platform to its swing point, playing
 * the timed aim animation, swinging around the arrow's position once Move is called, and stopping
 * in one of two ways. Update runs every frame and branches on the moveForward,
 * applyOscilationLimit, moveBackward and isMovingOnPlatform flags, which other scripts set through
 * the public setters. Firing is gated by ropeGenerator.canFire, which Start clears and
 * MoveOnPlatform sets again once the player is in place. The static instance lets RopeGenerator
 * reach this object.
 */
using UnityEngine;
using System.Collections;

public class Movementscript : MonoBehaviour
{
    /// <summary>
    /// The first Movementscript to run Awake claims this; later ones leave it unchanged.
    /// </summary>
    public static Movementscript instance = null;
    public Transform arrowPosition;
    public bool moveForward = false;
    public bool moveBackward = false;
    public float swingSpeed = 30.0f;
    public float osilationLimit;
    public AlternativePlayer alternativePlayer;
    public RopeGenerator ropeGenerator;
    public ArrowMovement_2 arrowMovement;
    public PsedoArrow psedoArrowScript;
    public bool applyOscilationLimit = false;
    public Rigidbody2D playerRB;
    public Vector3 target;
    public float beta;
    public B2 b2;
    public GameObject playerBody;
    public Animator playerAnimator;
    public bool isMovingOnPlatform = true;
    public bool isPlatforAtSwingLevel = false;
    bool timeDelaybeforeBackwardMotion = false;
    public float walkSpeed = 2.5f;
    public EdgeCollider2D b2EdgeCollider;
    public HingeJoint2D joint;
    public bool isGenivineCollision = false;
    public FixedJoint2D Fj;
    public Rigidbody2D playerBodyRigidbody;
    public GameObject dustParticleSystem;
    private BuildingScript buildingScript;
    public bool safe = true;
    public AnimationClip aimAnimation;

    public HalfOfPlayerMovementScript PlayerBodyScript;

    void Start()
    {
        // Tap-to-fire stays blocked until MoveOnPlatform has walked the player to the swing point
        // and the aim has begun.
        ropeGenerator.canFire = false;
        // Relies on b2 being assigned in the inspector; SetB2AndEdgeCollider2D replaces both
        // together when a new platform takes over.
        b2EdgeCollider = b2.gameObject.GetComponent<EdgeCollider2D>();
    }

    public void SetBuildingScript(BuildingScript value)
    {
        buildingScript = value;
    }

    public void SetB2AndEdgeCollider2D(B2 bb2, EdgeCollider2D bb2EdgeCollider)
    {
        b2 = bb2;
        b2EdgeCollider = bb2EdgeCollider;
    }

    public void PerformAimAnimation()
    {
        b2.MakeBouncingBoxCollisionCountZero();
        print(ScoreSystem.instance.GetAimSpeed());
        playerAnimator.speed = ScoreSystem.instance.GetAimSpeed();
        playerAnimator.SetTrigger("Aim");
        // Schedules MissShoot for when the sped-up aim clip ends: a 1.2 s clip at aim speed 1.2
        // gives 1.2 × (1/1.2) = 1 s. RopeGenerator.Fire cancels this through
        // CancelAllInvokesInThisMonobehaviour, so a tap in time prevents the miss.
        Invoke("MissShoot",aimAnimation.length*(1/ScoreSystem.instance.GetAimSpeed()));
    }

    public void CancelAllInvokesInThisMonobehaviour()
    {
        // Cancels every pending Invoke on this component, which in this code is the MissShoot
        // timeout.
        CancelInvoke();
    }

    public void PerformWalkAnimation()
    {
        playerAnimator.speed = 1f;
        playerAnimator.SetTrigger("Walk");
    }

    public void PerformIdleAnimation()
    {
        playerAnimator.speed = 1f;
        playerAnimator.SetTrigger("Idle");
    }

    public void PauseAimAnimation()
    {
        b2.MakeBouncingBoxCollisionCountZero();
        // Speed zero freezes the animator on its current frame; the Walk and Idle triggers restore
        // speed 1.
        playerAnimator.speed = 0f;
    }

    public float PlayerXPosition()
    {
        return transform.position.x;
    }

    public void WhetherMoveOnPlatform(bool value)
    {
        isMovingOnPlatform = value;
    }

    public void SetTarget(Vector3 value)
    {
        target = value;
    }

    void Awake()
    {
        if (instance == null)
        { instance = this; }
        playerRB = GetComponent<Rigidbody2D>();
    }

    public void SetOsilationLimit(int limit)
    {
        // The int is widened to float and Update compares it with the world y position.
        osilationLimit = limit;
    }

    public void ApplyOscilationLimits(bool value)
    {
        applyOscilationLimit = value;
    }

    public void SetIsPlatforAtSwingLevel(bool value)
    {
        isPlatforAtSwingLevel = value;
    }

    void Update()
    {
        // Taken before the swing rotation below, so the backward branch aims at the arrow from the
        // position at the start of the frame.
        Vector3 directionToArrow = arrowPosition.position - transform.position;
        Debug.DrawRay(transform.position, transform.right * 100, Color.red);
        Debug.DrawRay(transform.position, transform.up * 100, Color.green);

        if (moveForward)
        {
            Fj.autoConfigureConnectedAnchor = true;
            Fj.enabled = false;
            // The rotation is reset to beta each frame and then advanced one step around the
            // arrow's position; with swingSpeed 30 and a 0.02 s frame that step is 0.6 degrees
            // about z. The fixed joint is released first so it does not hold the player during the
            // swing.
            transform.localRotation = Quaternion.Euler(0, 0, beta);
            transform.RotateAround(arrowPosition.position, Vector3.forward, swingSpeed * Time.deltaTime);
        }

        if (applyOscilationLimit)
        {
            // Once the player reaches osilationLimit, moveBackward latches on; only StopMoving or
            // StopMovingWhenUnsuccessfulCollision clears it.
            if (transform.position.y >= osilationLimit)
            {
                moveBackward = true;
            }
            
            if (moveBackward)
            {
                Fj.enabled = true;
                playerBody.transform.parent = null;
                moveForward = false;
                // Points the local right axis at the arrow, then sets velocity to that unit vector
                // plus an upward term: with swingSpeed 30 and a 0.016 s frame, transform.up × 220
                // × 30 × 0.016 ≈ 105.6 units.
                transform.right = directionToArrow;
                playerRB.velocity = transform.right + transform.up * 220 * swingSpeed * Time.deltaTime;
            }
        }

        if (isMovingOnPlatform)
        {
            // StartCoroutine runs MoveOnPlatform up to its first yield at once, so each frame this
            // flag is set gives one movement step; the coroutine clears the flag when the target
            // is reached.
            StartCoroutine(MoveOnPlatform());
        }
    }

    public void IstMoveToCorrectPosition()
    {

        // The building is told it may no longer alter the player before the body is re-parented
        // under this transform and snapped to its offset.
        buildingScript.CanAlterPlayer(false);

        playerBody.transform.SetParent(gameObject.transform);
        if (playerBody.transform.parent)
        {
            playerBody.transform.localPosition = new Vector3(-40f, 0.8f, 0f);
        }

    }


    IEnumerator MoveOnPlatform()
    {
        // Steps toward the swing position by walkSpeed × deltaTime, e.g. 2.5 × 0.02 = 0.05 units;
        // MoveTowards lands exactly on the target once within a step, so the Approximately check
        // below does trigger.
        playerBody.transform.localPosition = new Vector3(-40f, 0.8f, 0f);
        transform.position = Vector3.MoveTowards(transform.position, b2.GetSwingPosition(), walkSpeed * Time.deltaTime);
        if (Mathf.Approximately(transform.position.x, b2.GetSwingPosition().x))
        {
            playerBody.transform.localPosition = new Vector3(-40f, 0.8f, 0f);
            PauseAimAnimation();
            PlayerBodyScript.SetGravity(0f);
            LineRendererScript.instance.GenerateRaycast();

            // Cleared before the first yield so Update stops starting new movement steps while
            // this coroutine waits.
            isMovingOnPlatform = false;
            PerformIdleAnimation();

            yield return new WaitForSeconds(0.6f);
            // Waits at least 0.6 s and then until SetIsPlatforAtSwingLevel(true) is called; the
            // flag is consumed here, so the next platform must raise it again.
            yield return new WaitUntil(() =>isPlatforAtSwingLevel);
            isPlatforAtSwingLevel = false;
            PerformAimAnimation();
            LineRendererScript.instance.EnableDottedLine();
            // Only from here can RopeGenerator.Update fire on a tap.
            ropeGenerator.canFire = true;
        }
    }

    public void Move()
    {
        safe = true;

        PlayerBodyScript.SetGravity(0f);

        // Unparents this object and puts the body under it so the body follows the swing;
        // moveForward then drives Update's rotation branch.
        playerRB.drag = 0f;
        transform.parent = null;
        playerBody.transform.parent = transform;
        moveForward = true;

        b2EdgeCollider.isTrigger = true;
    }
    public void StopMoving()
    {
        safe = true;

        // Zeroes both rigidbodies, releases the joint, levels both transforms and clears the swing
        // flags, then restarts walking on the platform with gravity 72.
        playerRB.velocity = new Vector2(0f, 0f);
        playerBodyRigidbody.velocity = new Vector2(0f, 0f);
        playerRB.angularVelocity = 0f;
        playerBodyRigidbody.angularVelocity = 0f;

        Fj.enabled = false;
        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        playerBody.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        WhetherMoveOnPlatform(true);
        PerformWalkAnimation();
        
        moveBackward = false;
        moveForward = false;
        PlayerBodyScript.SetGravity(72f);
        applyOscilationLimit = false;
        ropeGenerator.DisableLineRendere();
        alternativePlayer.gameObject.SetActive(true);
        alternativePlayer.StartCoroutine("DrawlineRenderer");

    }

    /// <summary>
    /// Unlike StopMoving, the body gets a 150 unit x velocity and gravity 250, walking stays off,
    /// the idle animation plays and alternativePlayer runs DrawlineRendererOnHit.
    /// </summary>
    public void StopMovingWhenUnsuccessfulCollision()
    {
        safe = false;
        PerformIdleAnimation();
        playerRB.velocity = new Vector2(0f, 0f);
        playerBodyRigidbody.velocity = new Vector2(150f, 0f);
        playerRB.angularVelocity = 0f;
        playerBodyRigidbody.angularVelocity = 0f;
        Fj.enabled = false;
        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        playerBody.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        isMovingOnPlatform = false;
        moveBackward = false;
        moveForward = false;
        PlayerBodyScript.SetGravity(250f);
        applyOscilationLimit = false;
        ropeGenerator.DisableLineRendere();
        alternativePlayer.gameObject.SetActive(true);
        alternativePlayer.StartCoroutine("DrawlineRendererOnHit");

    }

   public void PlayWalkSound()
    {
        MusicAndSoundController.instance.PlaySounds(1);
    }


    public void MissShoot()
    {
        // Reached through the Invoke in PerformAimAnimation when the aim clip ends with no tap;
        // the building's box collider is turned off before the shot.
        print("miss arrow was called");
        buildingScript.TurnOffBoxCollider();
        RopeGenerator.instance.Fire();
    }




}
