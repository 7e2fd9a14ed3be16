/*
 * Each frame eases the local Y position toward _fPosY, keeping X and Z, and does nothing once they
 * are exactly equal.
 */
using UnityEngine;

public class AutoMove : MonoBehaviour
{
    public float _fPosY;

    public float _fSpeed = 2f;

    private Vector3 _v3Destination = Vector3.zero;

    private void Update()
    {
        if (_fPosY == transform.localPosition.y)
        {
            return;
        }
        _v3Destination = new Vector3(transform.localPosition.x, _fPosY, transform.localPosition.z);
        transform.localPosition = transform.localPosition + (_v3Destination - transform.localPosition) * Time.deltaTime * _fSpeed;
        // The easing never quite reaches the target, so this snap lets the equality check at the
        // top stop further work.
        if (Mathf.Abs(_fPosY - transform.localPosition.y) < 0.0001f)
        {
            transform.localPosition = _v3Destination;
        }
    }
}
