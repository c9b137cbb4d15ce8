/*
 * Makes this camera follow the object tagged Player each LateUpdate, easing toward a point at an
 * offset from it and aiming above it. The offset swings between four mirrored copies of the
 * starting LookPosition. The change methods pick a new target offset and lookDefault lerps the
 * live offset toward it, so a switch appears as a gradual swing.
 */
using UnityEngine;

public class GameCameraController : MonoBehaviour 
{
    private GameObject Player;

    public float MoveSpeed;

    public float LookHeight;

    public Vector3 LookPosition;
    private Vector3 LookPositionBase;
    private Vector3 LookPositionTarget;
    public float LookDistance;

    private float FieldOfViewDefault = 60.0f;
    private float FieldOfViewCritical = 40.0f;

    public float CameraTiltSpeed = 10.0f;

    private enum LOOK_POSITION_PATTERN
    {
        PATTERN_1 = 0,
        PATTERN_2 = 1,
        PATTERN_3 = 2,
        PATTERN_4 = 3,
    };
    private LOOK_POSITION_PATTERN LookPositionPattern;

	// Use this for initialization
	void Start() 
    {
        LookPositionBase = LookPosition;
        LookPositionPattern = LOOK_POSITION_PATTERN.PATTERN_3;
        // Starts at pattern 3, with both x and z negated: a base of (5, 8, -5) gives (-5, 8, 5).
        LookPositionTarget = LookPositionBase - 2.0f*Vector3.right*LookPositionBase.x - 2.0f * Vector3.forward * LookPositionBase.z;
        
        Player = GameObject.FindGameObjectWithTag("Player");
        if (Player != null)
        {
            // Snaps to the original offset first; since the target is assigned right after, the
            // first LateUpdate frames slide the camera over to the mirrored side.
            transform.position = Player.transform.position + LookPosition;
            transform.LookAt(Player.transform.position + Vector3.up * LookHeight);
            LookPosition = LookPositionTarget;
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}

    void LateUpdate()
    {
        lookDefault();
    }

    public void lookDefault()
    {
        // Looks the player up again when missing, so one spawned after Start is picked up; with
        // none found the camera stays still.
        if (Player == null)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
            if (Player == null)
            {
                return;
            }
        }

        Vector3 movePosition = Player.transform.position + LookPosition;
        transform.position = Vector3.Slerp(transform.position, movePosition, Time.deltaTime * MoveSpeed);
        transform.LookAt(Player.transform.position + Vector3.up * LookHeight);

        // カメラの傾きを変更(滑らか)
        if (CameraTiltSpeed > 0.0f)
        {
            LookPosition = Vector3.Lerp(LookPosition, LookPositionTarget, CameraTiltSpeed * Time.deltaTime);
        }
    }

    public void setCameraDefault()
    {
        camera.fieldOfView = FieldOfViewDefault;
    }

    public void setCameraCritical()
    {
        camera.fieldOfView = FieldOfViewCritical;
    }

    public void changeLookPosition()
    {
        // Requests are ignored until the current swing is within 0.1 of its target; with
        // CameraTiltSpeed at zero the offset never moves, so after one change later ones are
        // refused.
        if (getDistanceBetweenTarget() > 0.1f)
        {
            return;
        }

        // Steps 1, 2, 3, 4 and wraps; with base (5, 8, -5) the targets are (5, 8, -5), (5, 8, 5),
        // (-5, 8, 5) and (-5, 8, -5), keeping the height.
        LookPositionPattern = (LOOK_POSITION_PATTERN)(((int)LookPositionPattern + 1) % 4);

        switch (LookPositionPattern)
        {
            case LOOK_POSITION_PATTERN.PATTERN_1:
                LookPositionTarget = LookPositionBase;
                break;
            case LOOK_POSITION_PATTERN.PATTERN_2:
                LookPositionTarget = LookPositionBase - 2.0f * Vector3.forward * LookPositionBase.z;
                break;
            case LOOK_POSITION_PATTERN.PATTERN_3:
                LookPositionTarget = LookPositionBase - 2.0f * Vector3.right * LookPositionBase.x - 2.0f * Vector3.forward * LookPositionBase.z;
                break;
            case LOOK_POSITION_PATTERN.PATTERN_4:
                LookPositionTarget = LookPositionBase - 2.0f * Vector3.right * LookPositionBase.x;
                break;
        }
    }

    public void changeLookPositionReverse()
    {
        if (getDistanceBetweenTarget() > 0.1f)
        {
            return;
        }

        // Adding 3 modulo 4 steps back one pattern without a negative remainder, so PATTERN_1 goes
        // to PATTERN_4.
        LookPositionPattern = (LOOK_POSITION_PATTERN)(((int)LookPositionPattern + 3) % 4);

        switch (LookPositionPattern)
        {
            case LOOK_POSITION_PATTERN.PATTERN_1:
                LookPositionTarget = LookPositionBase;
                break;
            case LOOK_POSITION_PATTERN.PATTERN_2:
                LookPositionTarget = LookPositionBase - 2.0f * Vector3.forward * LookPositionBase.z;
                break;
            case LOOK_POSITION_PATTERN.PATTERN_3:
                LookPositionTarget = LookPositionBase - 2.0f * Vector3.right * LookPositionBase.x - 2.0f * Vector3.forward * LookPositionBase.z;
                break;
            case LOOK_POSITION_PATTERN.PATTERN_4:
                LookPositionTarget = LookPositionBase - 2.0f * Vector3.right * LookPositionBase.x;
                break;
        }
    }

    public float getDistanceBetweenTarget()
    {
        return Vector3.Distance(LookPosition, LookPositionTarget);
    }

    public void setTarget(GameObject target)
    {
        Player = target;
    }
}
