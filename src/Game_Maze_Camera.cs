/*
 * Tilts a maze camera toward 40 degrees while this object's trigger overlaps a collider tagged
 * Wall and back toward 0 once it leaves, easing at a rate of deltaTime per frame; easing pauses
 * while the cube cannot move.
 */
using UnityEngine;

public class Game_Maze_Camera : MonoBehaviour
{
    public Game_Maze_Cube _Game_Maze_Cube;
    public Transform _trCam;

    private float _fAngle;
    private float _fCurAngle;

    void OnTriggerStay(Collider other)
    {
        if (other.tag == "Wall")
        {
            _fAngle = 40f;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Wall")
        {
            _fAngle = 0f;
        }
    }

    void Update()
    {
        _trCam.localEulerAngles = new Vector3(_fCurAngle, _trCam.localEulerAngles.y, 0);

        if (_Game_Maze_Cube._bIsMove == false)
            return;

        _fCurAngle = _fCurAngle + (_fAngle - _fCurAngle) * Time.deltaTime;
    }
}
