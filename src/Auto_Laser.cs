using UnityEngine;

/// <summary>
/// Flies forward along its own Z and destroys itself once its world Z passes 30.
/// </summary>
public class Auto_Laser : MonoBehaviour 
{
	// Update is called once per frame
	void Update ()
	{
		transform.Translate (0, 0, Time.deltaTime * 10f);

		if (transform.position.z > 30)
			Kill_Laser ();
	}

	public void Kill_Laser()
	{
		Destroy (gameObject);
	}
}
