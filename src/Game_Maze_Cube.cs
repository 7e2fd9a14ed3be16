/*
 * Ends a maze run when this object's trigger meets a collider tagged Ball: movement stops,
 * Game_Maze records the time if it is a new best, and a sound plays.
 */
using UnityEngine;

public class Game_Maze_Cube : MonoBehaviour
{
    public Game_Maze _Game_Maze;
    public AudioSource _aud;
    
    public bool _bIsMove = true;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Ball")
        {
            _bIsMove = false;
            _Game_Maze.Change_HighScore();

            _aud.Play();
        }
    }
}
