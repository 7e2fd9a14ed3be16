/*
 * Drives the camera rig in LateUpdate according to the mode held by _Control_Input. ZOOM and FREE
 * ease the local rotation back to zero and the local position toward (0, 0, _fPosZ) at _fSpeed.
 * FIX does the same at a fixed rate of 10 and without the early exit. TRACE1 and TRACE3 follow
 * _trTarget's world position and yaw, with a fixed pitch of 15. Each step checks a different set
 * of modes, so at most one of them acts in a frame.
 */
using UnityEngine;

public class Auto_CamZoom : MonoBehaviour
{
    public Control_Input _Control_Input;

    public float _fPosZ;

    public float _fSpeed = 7f;

    private Vector3 _v3Destination = Vector3.zero;

    public Transform _trTarget;

    private int _nBufferCounter;

    private Vector3[] v3Buffer = new Vector3[20];

    private Vector3 _v3SumDestination;

    public Vector3 _v3Angle = Vector3.zero;

    public Vector3 _curAngle = new Vector3();

    public Vector3 _curTargetAngle = new Vector3();

    private void LateUpdate()
    {
        LateUpdate_Zoom();
        LateUpdate_Fix();
        LateUpdate_Trace();
    }

    private void LateUpdate_Zoom()
    {
        if (_Control_Input._curCamMode != ECAMMODE.ZOOM && _Control_Input._curCamMode != ECAMMODE.FREE)
        {
            return;
        }

        // Angles above 180 are wrapped to negatives so that easing toward zero takes the shorter
        // path; 350 becomes -10.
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
        // Each frame removes a share of the remaining angle equal to 7 times the frame time, about
        // 12 percent at 60 fps.
        _curAngle = _curAngle + (Vector3.zero - _curAngle) * Time.deltaTime * 7f;
        transform.localEulerAngles = _curAngle;

        if (_fPosZ == transform.localPosition.z)
        {
            return;
        }
        // X and Y also ease to zero here, so the rig re-centres while it zooms.
        _v3Destination = new Vector3(0f, 0f, _fPosZ);
        transform.localPosition = transform.localPosition + (_v3Destination - transform.localPosition) * Time.deltaTime * _fSpeed;
        if (Mathf.Abs(_fPosZ - transform.localPosition.z) < 0.0001f)
        {
            transform.localPosition = _v3Destination;
        }
    }

    private void LateUpdate_Fix()
    {
        if (_Control_Input._curCamMode != ECAMMODE.FIX)
        {
            return;
        }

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
        _curAngle = _curAngle + (Vector3.zero - _curAngle) * Time.deltaTime * 7f;
        transform.localEulerAngles = _curAngle;


        // There is no equality early exit here, so the position keeps easing every frame in this
        // mode.
        _v3Destination = new Vector3(0f, 0f, _fPosZ);
        transform.localPosition = transform.localPosition + (_v3Destination - transform.localPosition) * Time.deltaTime * 10f;
        if (Mathf.Abs(_fPosZ - transform.localPosition.z) < 0.0001f)
        {
            transform.localPosition = _v3Destination;
        }
    }

    private void LateUpdate_Trace()
    {
        if (_Control_Input._curCamMode != ECAMMODE.TRACE1 && _Control_Input._curCamMode != ECAMMODE.TRACE3)
        {
            return;
        }

        _v3Destination = _trTarget.position;
        transform.position = transform.position + (_v3Destination - transform.position) * Time.deltaTime * 15f;

        _curAngle = transform.eulerAngles;
        _curTargetAngle = _trTarget.eulerAngles;
        // When yaw crosses the 0/360 seam, the target is shifted by 360 so the easing turns the
        // short way. A target of 10 with a current yaw of 350 becomes 370, a turn of 20 degrees
        // instead of 340.
        if (_curTargetAngle.y < 60f && _curAngle.y > 300f)
        {
            _curTargetAngle = new Vector3(_curTargetAngle.x, _curTargetAngle.y + 360f, _curTargetAngle.z);
        }
        else if (_curTargetAngle.y > 300f && _curAngle.y < 60f)
        {
            _curTargetAngle = new Vector3(_curTargetAngle.x, _curTargetAngle.y - 360f, _curTargetAngle.z);
        }
        _curAngle = _curAngle + (_curTargetAngle - _curAngle) * Time.deltaTime * 7f;

        // Only the eased yaw is used; pitch is held at 15 and roll at 0.
        transform.eulerAngles = new Vector3(15, _curAngle.y, 0);
    }
}
