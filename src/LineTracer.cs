/*
 * Snaps a tracer to a compass heading and to the last line point it touched. OnTriggerEnter
 * records the line point of each collider entered. Check_Direction rounds the local Y rotation to
 * north, east, south or west, sets the rotation to that heading and moves the object onto the
 * recorded point's position.
 */
using UnityEngine;

public class LineTracer : MonoBehaviour
{
    #region 오브젝트 및 변수선언

    public  EachLinePoint           _ePointScr;

    private ECompass                _eDirection;

    /// <summary>
    /// Rounds the angle by 90° sectors: above 315 or up to 45 gives NORTH (0), up to 135 gives EAST
    /// (90), up to 225 gives SOUTH (180), and the rest up to 315 gives WEST (-90). For example,
    /// 100° becomes EAST at exactly 90°. _ePointScr must already be set by a trigger before this
    /// runs.
    /// </summary>
    public ECompass Check_Direction()
    {
        if (transform.localEulerAngles.y > 315f || transform.localEulerAngles.y <= 45f)
        {
            _eDirection = ECompass.NORTH;
            transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
        else if (transform.localEulerAngles.y > 45f && transform.localEulerAngles.y <= 135f)
        {
            _eDirection = ECompass.EAST;
            transform.localEulerAngles = new Vector3(0f, 90f, 0f);
        }
        else if (transform.localEulerAngles.y > 135f && transform.localEulerAngles.y <= 225f)
        {
            _eDirection = ECompass.SOUTH;
            transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        }
        else if (transform.localEulerAngles.y > -225f && transform.localEulerAngles.y <= 315f)
        {
            _eDirection = ECompass.WEST;
            transform.localEulerAngles = new Vector3(0f, -90f, 0f);
        }
        else
        {
            _eDirection = ECompass.NORTH;
            transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
        transform.position = _ePointScr.gameObject.transform.position;

        return _eDirection;
    }

                                                                                                    #endregion


    void OnTriggerEnter(Collider other)
    {
        // The latest line point wins. A collider without EachLinePoint keeps the last one.
        EachLinePoint ePoint = other.gameObject.GetComponent<EachLinePoint>();
        if (ePoint != null)
            _ePointScr = ePoint;
    }
}
