/*
 * Moves a pong ball along its local up axis at a speed that keeps growing, and reacts to trigger
 * hits by their tag. Wall and bar hits turn the ball 180 degrees about x or y, with up to 5
 * degrees of random jitter on z. A bar hit also flashes, knocks the bar back and counts a bounce
 * on Game_Pong. An out zone reports the scoring side to Game_Pong, which resets the ball while its
 * time is above zero.
 */
using UnityEngine;

public class Ball_Pong : MonoBehaviour
{
    public Game_Pong _Game_Pong;
    public GameObject _goFlash;
    public TrailRenderer _trailRenderer;

    public AudioSource _SoundBallBar;
    public AudioSource _SoundBallWall;

    private float _fSpeed = 1f;

    public void SetBall(bool p_Enable, float p_Speed, float p_Angle, float p_Scale)
    {
        gameObject.SetActive(p_Enable);
        _fSpeed = p_Speed;
        transform.localEulerAngles = new Vector3(0, 0, p_Angle);
        transform.localScale = Vector3.one * p_Scale;
        transform.localPosition = new Vector3(0, -60f, 0);
        // The trail returns 0.1 s after the ball is placed, so the jump back to the start position
        // leaves no streak after a score has cleared it.
        Invoke("OnTrailRanderer", 0.1f);
    }
    void OnTrailRanderer()
    {
        _trailRenderer.time = 1;
    }
    void Update()
    {
        transform.Translate(0f, Time.deltaTime * _fSpeed, 0);
        // Speed rises by 1 per second of play, so a ball set to 100 moves at about 110 after 10 s.
        _fSpeed += Time.deltaTime;
    }
    public void OnTriggerEnter(Collider col)
    {
        float fAngle = transform.localEulerAngles.z + Random.Range(-5f, 5f);
        if (col.tag == "Wall")
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x + 180, transform.localEulerAngles.y, fAngle);
            _SoundBallWall.Play();
        }
        else if (col.tag == "Bar")
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + 180, fAngle);
            _SoundBallBar.Play();
            _goFlash.SetActive(true);
            Invoke("Off_Effect", 0.1f);

            Bar_Pong _Bar_pong = col.gameObject.GetComponent<Bar_Pong>();
            if (_Bar_pong != null)
            {
                _Bar_pong.AddImpact();
            }
            _Game_Pong.IncreaseBounce();
        }
        else if (col.tag == "OutR")
        {
            _Game_Pong.GetPointEffect(true);
            _trailRenderer.time = 0;
            if (_Game_Pong._fTime > 0)
            {
                _Game_Pong.ResetBall();
            }
            else
            {
                _Game_Pong.ResetBounce();
            }
        }
        else if (col.tag == "OutL")
        {
            _Game_Pong.GetPointEffect(false);
            _trailRenderer.time = 0;

            if (_Game_Pong._fTime > 0)
            {
                _Game_Pong.ResetBall();
            }
            else
            {
                _Game_Pong.ResetBounce();
            }
        }
    }
    void Off_Effect()
    {
        _goFlash.SetActive(false);
    }

}
