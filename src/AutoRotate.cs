/*
 * Spins the object continuously about one local axis chosen by Axis, at _Speed degrees per second,
 * scaled by frame time so the rate does not depend on frame rate.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
    public EAxis Axis = EAxis.Y;

    public float _Speed = 500f;

    private void Update()
    {
        switch (Axis)
        {
            case EAxis.X:
                transform.Rotate(Time.deltaTime * _Speed, 0f, 0f);
                break;
            case EAxis.Y:
                transform.Rotate(0f, Time.deltaTime * _Speed, 0f);
                break;
            case EAxis.Z:
                transform.Rotate(0f, 0f, Time.deltaTime * _Speed);
                break;
            default:
                break;
        }
    }
}
