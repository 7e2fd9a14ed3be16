/*
 * Moves an enemy ball toward negative Z and destroys it past -2000. Lasers of either colour are
 * consumed and flash the ball, but only a laser of the ball's own colour adds damage. The sixth
 * such hit makes it explode, report the kill and be destroyed three seconds later. Touching the
 * Player ends the game.
 */
using System;
using UnityEngine;

public class Ball_Enemy : MonoBehaviour
{
    public Game_Fighter _Game_Fighter;

    public Transform _trInCube;

    public GameObject _goFlash;

    public MeshRenderer _renBall;

    public GameObject _goExplosion;

    public bool _bIsRed = true;

    private int _nDamage;

    private float _fSpeed = 10f;

    private void Start()
    {
        _trInCube.localEulerAngles = new Vector3(UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f), UnityEngine.Random.Range(0f, 360f));
    }

    private void Update()
    {
        transform.Translate(0f, 0f, Time.deltaTime * -_fSpeed);
        if (transform.localPosition.z < -2000f)
        {
            Kill_Ball();
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        // Once damage is above 5, later triggers are ignored, so the kill is reported only once.
        if (_nDamage > 5)
        {
            return;
        }
        if (col.tag == "LaserR")
        {
            Destroy(col.gameObject);
            _goFlash.SetActive(true);
            Invoke("Off_Effect", 0.1f);

            if (_bIsRed)
            {
                _nDamage++;
            }
        }
        else if (col.tag == "LaserB")
        {
            Destroy(col.gameObject);
            _goFlash.SetActive(true);
            Invoke("Off_Effect", 0.1f);
            if (!_bIsRed)
            {
                _nDamage++;
            }
        }
        else if (col.tag == "Player")
        {
            _Game_Fighter._bIsPlay = false;
			_Game_Fighter._goGameoverEF.SetActive(true);
        }

        if (_nDamage > 5)
        {
            _goExplosion.SetActive(true);
            _renBall.enabled = false;
            // The flash is turned off at once rather than waiting for the pending Off_Effect.
            Off_Effect();

            Invoke("Shake", 0.1f);

            Invoke("Kill_Ball", 3f);

            _Game_Fighter.KillEnemy();
        }
    }

    private void Off_Effect()
    {
        _goFlash.SetActive(false);
    }
    
    private void Shake()
    {
        if (_Game_Fighter != null)
        {
            // The shake weakens as the ball moves further away: at local z 1000 it is 0.8, and at
            // 9000 it is zero.
            _Game_Fighter.DamageEffect((9000f - transform.localPosition.z) * 0.0001f);
        }
    }

    public void Kill_Ball()
    {
        Destroy(gameObject);
    }
}
