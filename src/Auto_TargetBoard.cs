/*
 * Moves a target board sideways each frame and flashes it and pushes it back slightly on any
 * trigger. It also shows the score and high score held by _Game_Shuriken. Once the board passes
 * local x -2300, it calls EnterTarget, resets the points and destroys the board. PointEffect,
 * called by shurikens with 5 to 10 points, shows the matching sprite and passes the points on.
 */
using UnityEngine;

public class Auto_TargetBoard : MonoBehaviour
{
    public Game_Shuriken _Game_Shuriken;

    public GameObject _goTargetBoard;

    public GameObject _goFlash;

    public UILabel _lblScore;
    public UILabel _lblHighScore;

    private float _fZEffect = 1500f;
    public UISprite[] _sprPointEffect = new UISprite[6];

    private void Start()
    {
        Set_Score();
        Set_HighScore();
    }


    private void Update()
    {
        // A hit sets the depth to 1550. It then falls 300 per second and stops once at or below
        // 1500, so the board settles back in about a sixth of a second.
        if (_fZEffect > 1500f)
        {
            _fZEffect -= Time.deltaTime * 300;
        }

        _goTargetBoard.transform.localPosition = new Vector3(_goTargetBoard.transform.localPosition.x, _goTargetBoard.transform.localPosition.y, _fZEffect);

        _goTargetBoard.transform.Translate(Time.deltaTime * -2, 0, 0);

        if (_goTargetBoard.transform.localPosition.x < -2300)
        {
            _Game_Shuriken.EnterTarget();
            _Game_Shuriken._nPoint = 0;
            Destroy(_goTargetBoard);
        }
    }

    public void OnTriggerEnter(Collider col)
    {
        _fZEffect = 1550;

        _goFlash.SetActive(true);

        Invoke("Off_Effect", 0.1f);
    }



    private void Off_Effect()
    {
        _goFlash.SetActive(false);
    }

    public void PointEffect(int p_Point)
    {
        // _sprPointEffect is indexed by points minus five. Any other value shows no sprite but is
        // still scored.
        if (p_Point == 5)
        {
            _sprPointEffect[0].enabled = true;
        }
        else if (p_Point == 6)
        {
            _sprPointEffect[1].enabled = true;
        }
        else if (p_Point == 7)
        {
            _sprPointEffect[2].enabled = true;
        }
        else if (p_Point == 8)
        {
            _sprPointEffect[3].enabled = true;
        }
        else if (p_Point == 9)
        {
            _sprPointEffect[4].enabled = true;
        }
        else if (p_Point == 10)
        {
            _sprPointEffect[5].enabled = true;
        }

        _Game_Shuriken.GetPoint(p_Point);

        Set_Score();
        Set_HighScore();
    }

    public void Set_Score()
    {
        // A score of zero shows as blank text rather than "0".
        if (_Game_Shuriken._nPoint == 0)
            _lblScore.text = string.Empty;
        else
            _lblScore.text = _Game_Shuriken._nPoint.ToString();
    }

    public void Set_HighScore()
    {
        if (_Game_Shuriken._nPointHS == 0)
            _lblHighScore.text = string.Empty;
        else
            _lblHighScore.text = _Game_Shuriken._nPointHS.ToString();
    }
}
