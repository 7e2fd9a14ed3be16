/*
 * Flies a shuriken forward with spin and a curve that depend on its speed. The object is destroyed
 * after five seconds, or once it is far away. On hitting a TargetBoard trigger it stops, attaches
 * to the board's parent and scores 5 to 10 points by its distance from that parent's local origin.
 */
using UnityEngine;

public class Auto_Shuriken : MonoBehaviour
{
    public Transform _trIn_Shuriken;

    public AudioSource _sndHit;

    private bool _bIsPlay = true;

    public float _fDistance;

    private float _fSpeed = 10f;

    public SphereCollider _col;

    private void Start()
    {
        Invoke("Kill", 5f);
    }

    public void SetShuriken(float p_Speed)
    {
        _fSpeed = p_Speed;
    }
    
    private void Update()
    {
        Update_Spine();
    }

    private void Update_Spine()
    {
        if (!_bIsPlay)
        {
            return;
        }

        // The tumble about X is zero at speed 10, and the spin about Y grows with the square of
        // the speed.
        _trIn_Shuriken.Rotate(Time.deltaTime * (-10f + _fSpeed) * 10f, Time.deltaTime * _fSpeed * _fSpeed * 50f, 0f);

        // Pitch is (10 - speed) degrees per second and vertical drift is (speed - 8) * 0.2 units
        // per second. Speed 5 gives 5 degrees per second of pitch and 0.6 units per second of
        // downward drift.
        transform.Rotate(Time.deltaTime * (-10f + _fSpeed) * -1f, 0f, 0f);
        transform.Translate(0f, Time.deltaTime * (-8f + _fSpeed) * 0.200f, Time.deltaTime * _fSpeed);

        if (transform.localPosition.z > 10000f)
        {
            Destroy(gameObject);
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        if (col.tag == "TargetBoard")
        {
            // Turning off the collider stops further triggers, so a shuriken scores only once.
            _col.enabled = false;
            _sndHit.Play();

            transform.parent = col.transform.parent;


            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -0.1f);
            _bIsPlay = false;

            Vector2 v2Offset = new Vector2(transform.localPosition.x, transform.localPosition.y);

            _fDistance = Vector2.Distance(Vector2.zero, v2Offset);

            Auto_TargetBoard auto_TargetBoard = col.gameObject.GetComponent<Auto_TargetBoard>();


            if (auto_TargetBoard != null)
            {
                // Rings are checked from the centre outward. A distance of 0.5 fails 0.16 and 0.48
                // and scores 8; anything beyond 1.42 still scores 5.
                if (_fDistance <= 0.16f)
                {
                    auto_TargetBoard.PointEffect(10);
                }
                else if (_fDistance <= 0.48f)
                {
                    auto_TargetBoard.PointEffect(9);
                }
                else if (_fDistance <= 0.79f)
                {
                    auto_TargetBoard.PointEffect(8);
                }
                else if (_fDistance <= 1.11f)
                {
                    auto_TargetBoard.PointEffect(7);
                }
                else if (_fDistance <= 1.42f)
                {
                    auto_TargetBoard.PointEffect(6);
                }
                else
                {
                    auto_TargetBoard.PointEffect(5);
                }
            }
        }
    }

    private void Kill()
    {
        Destroy(gameObject);
    }
}
