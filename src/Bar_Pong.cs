/*
 * Gives a bar a recoil: AddImpact pushes it 50 units further from centre on x, and Update eases it
 * back, then disables itself.
 */
using UnityEngine;

public class Bar_Pong : MonoBehaviour
{
    public float _fPosX;
    private float _fImpact = 50;
    void Update()
    {
        if (_fImpact > 1f || _fImpact < -1f)
        {
            // The offset shrinks by 8 × deltaTime of itself each frame, so at 60 fps 50 falls
            // under 1 in about 28 frames.
            _fImpact -= _fImpact * Time.deltaTime * 8;
        }
        else
        {
            this.enabled = false;
        }

        transform.localPosition = new Vector3(_fPosX + _fImpact, transform.localPosition.y, 0);
    }
    public void AddImpact()
    {
        if (_fPosX > 0)
        {
            _fImpact = 50;
        }
        else
        {
            _fImpact = -50;
        }
        this.enabled = true;

        transform.localPosition = new Vector3(_fPosX + _fImpact, transform.localPosition.y, 0);
    }
}
