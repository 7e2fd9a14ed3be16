/*
 * Fades a sprite out after StartEffect re-activates the object, then hides the object again.
 */
using UnityEngine;

public class Auto_Alpha : MonoBehaviour {

	public UISprite _spr;

	private float _fTimer;

	public void StartEffect()
	{
		this.gameObject.SetActive (true);
		_fTimer = 1.0f;
	}

	
	// Update is called once per frame
	void Update () 
	{
		_fTimer -= Time.deltaTime * 2f;
		_spr.alpha = _fTimer;

		// The timer drops 2 per second, so alpha reaches zero after half a second and the object
		// deactivates one second after StartEffect.
		if (_fTimer <= -1)
			this.gameObject.SetActive (false);
	}
}
