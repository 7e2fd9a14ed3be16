/*
 * Moves and rotates the camera smoothly in local space toward a target set by Set_Destination or
 * Set_Angle. Each setter enables the component and restarts a one-second timer. LateUpdate eases
 * the tracked position and angle toward their targets each frame. When the timer ends,
 * DisableScript switches the component off and snaps the transform exactly onto both targets.
 */
using UnityEngine;

public class Auto_CamPosition : MonoBehaviour
{
    public Vector3 _v3Destination = Vector3.zero;

    public Vector3 _v3Angle = Vector3.zero;

    public float _fMoveSpeed = 2f;

    public float _fRotationSpeed = 2f;

    public Vector3 _curPosition;

    public Vector3 _curAngle;

    private void Start()
    {
    }

    public void Set_Destination(Vector3 p_Destination, float p_MoveSpeed)
    {
        enabled = true;

        _fMoveSpeed = p_MoveSpeed;

        _v3Destination = p_Destination;

        // Cancelling first means repeated calls push the one-second deadline back rather than
        // stacking several disables.
        CancelInvoke("DisableScript");
        Invoke("DisableScript", 1f);

        _curPosition = transform.localPosition;
    }

    public void Set_Angle(Vector3 p_Angle, float p_RotationSpeed)
    {
        enabled = true;

        _fRotationSpeed = p_RotationSpeed;

        _v3Angle = p_Angle;

        CancelInvoke("DisableScript");
        Invoke("DisableScript", 1f);

        // Unity reports Euler angles as 0 to 360. Shifting values above 180 into -180 to 180 lets
        // the linear easing take the short way: 350 becomes -10, so easing to 0 turns 10 degrees
        // instead of 350.
        _curAngle = transform.localEulerAngles;
        if (_curAngle.x > 180f)
        {
            _curAngle = new Vector3(_curAngle.x - 360f, _curAngle.y, _curAngle.z);
        }
        if (_curAngle.y > 180f)
        {
            _curAngle = new Vector3(_curAngle.x, _curAngle.y - 360f, _curAngle.z);
        }
        if (_curAngle.z > 180f)
        {
            _curAngle = new Vector3(_curAngle.x, _curAngle.y, _curAngle.z - 360f);
        }
    }

    public void DisableScript()
    {
        CancelInvoke("DisableScript");

        enabled = false;

        transform.localPosition = _v3Destination;
        transform.localEulerAngles = _v3Angle;
    }

    private void LateUpdate()
    {
        // Each frame covers a share of the remaining gap equal to frame time times speed. At speed
        // 2 and 60 fps that is about 3 percent.
        _curPosition = _curPosition + (_v3Destination - _curPosition) * Time.deltaTime * _fMoveSpeed;
        _curAngle = _curAngle + (_v3Angle - _curAngle) * Time.deltaTime * _fRotationSpeed;

        transform.localPosition = _curPosition;
        transform.localEulerAngles = _curAngle;
    }
}
