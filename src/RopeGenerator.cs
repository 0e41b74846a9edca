/*
 * Fires the arrow on tap and draws the rope from bow tip to arrow. Start counts the game,
 * increments achievements and picks the rope color from the selected weapon. Update fires once per
 * tap while canFire is set, then clears canFire until Movementscript sets it again; Fire turns
 * drawing on and hands control to the arrow, and DisableLineRendere turns it off when the swing
 * ends.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RopeGenerator : MonoBehaviour
{

    public static RopeGenerator instance = null;
    public GameObject bowTip;
    public GameObject arrow;
    public LineRenderer lineRenderer;
    bool drawLine;
    public float speed = 2.1f;
    public bool canFire = true;
    public ArrowMovement_2 arrowMovement;
    public Vector3 hitPosition;
    public GameObject psedoArrow;
    public PsedoArrow psedoArrowScript;
    public Animator playerAnimator;


    public Color[]  availableRopeColor;
    public Color chosenColor;

    void Awake()
    {
        if (instance == null)
        { instance = this; }
    }

    void Start()
    {
        // Runs once per scene load, so each reload through TemporaryRestartButton counts as
        // another game.
        GameController.instance.noOfGamesPlayed++;
        GPSAdapter.instance.IncrementAchievement("CgkI1NXFitgREAIQBQ", 1);
        GPSAdapter.instance.IncrementAchievement("CgkI1NXFitgREAIQBg", 1);
        GPSAdapter.instance.IncrementAchievement("CgkI1NXFitgREAIQBw", 1);
        GPSAdapter.instance.IncrementAchievement("CgkI1NXFitgREAIQCA", 1);
        GPSAdapter.instance.IncrementAchievement("CgkI1NXFitgREAIQCQ", 1);
        // Weapon index 0–11 picks the color at the same index; any other value leaves chosenColor
        // at its inspector value.
        switch(GameController.instance.selectedWeapon)
        {
            case 0:
                {
                    chosenColor = availableRopeColor[0];
                    break;
                }
            case 1:
                {
                    chosenColor = availableRopeColor[1];
                    break;
                }
            case 2:
                {
                    chosenColor = availableRopeColor[2];
                    break;
                }
            case 3:
                {
                    chosenColor = availableRopeColor[3];
                    break;
                }
            case 4:
                {
                    chosenColor = availableRopeColor[4];
                    break;
                }
            case 5:
                {
                    chosenColor = availableRopeColor[5];
                    break;
                }
            case 6:
                {
                    chosenColor = availableRopeColor[6];
                    break;
                }
            case 7:
                {
                    chosenColor = availableRopeColor[7];
                    break;
                }
            case 8:
                {
                    chosenColor = availableRopeColor[8];
                    break;
                }
            case 9:
                {
                    chosenColor = availableRopeColor[9];
                    break;
                }

            case 10:
                {
                    chosenColor = availableRopeColor[10];
                    break;
                }
            case 11:
                {
                    chosenColor = availableRopeColor[11];
                    break;
                }
        }
    }

    public void TemporaryRestartButton()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    void Update()
    {
        if(Input.GetMouseButtonDown(0) && canFire)
        {
            Fire();
            canFire = false;
        }


        // While drawLine is set the line is rebuilt each frame as two points, so it follows both
        // the bow tip and the moving arrow.
        if(drawLine)
        {
            lineRenderer.enabled = true;
            lineRenderer.material.color = chosenColor;
            lineRenderer.SetVertexCount(2);
            lineRenderer.SetPosition(0, bowTip.transform.position);
            lineRenderer.SetPosition(1, arrow.transform.position);
        }
        
    }

    void LateUpdate()
    {
    }

    public void Fire()
    {

        drawLine = true;
        // Cancelling Movementscript's invokes drops the pending MissShoot, so a tap before the aim
        // clip ends replaces the automatic shot; the aim animation is then frozen and the dotted
        // line hidden.
        Movementscript.instance.CancelAllInvokesInThisMonobehaviour();
        MusicAndSoundController.instance.PlaySounds(6);

        Movementscript.instance.PauseAimAnimation();
        LineRendererScript.instance.DisableDottedLine();
        psedoArrowScript.isRotating = false;

        // The arrow is reset before being activated so each shot starts from its launch position.
        arrowMovement.ResetPosition();
        arrowMovement.gameObject.SetActive(true);
        GPSAdapter.instance.IncrementAchievement("CgkI1NXFitgREAIQFA", 1);
        GPSAdapter.instance.IncrementAchievement("CgkI1NXFitgREAIQFQ", 1);
        GPSAdapter.instance.IncrementAchievement("CgkI1NXFitgREAIQFg", 1);
        GPSAdapter.instance.IncrementAchievement("CgkI1NXFitgREAIQFw", 1);

    }

    public void DisableLineRendere()
    {
        // Called from Movementscript when the swing stops, ending the per-frame redraw and hiding
        // the line.
        drawLine = false;
        lineRenderer.enabled = false;
    }



}
