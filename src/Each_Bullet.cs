using UnityEngine;

/// <summary>
/// Destroyed after 3 seconds, on any collision except with "Player", or as soon as the game stops.
/// </summary>
public class Each_Bullet : MonoBehaviour
{
	//----------
	// 컨트롤러 참조
	//----------
	public Control_Input _Control_Input;

	//----------
	// 총알에 TrailRenderer를 위한 트랜스폼
	//----------
	public	Transform	_trSpr;

	//----------
	// 총알이 바라볼 대상
	//----------
	public	Transform	_LookTarget;



	//----------
	// 생성되면 삭제
	//----------
	void Start() {
		Invoke("DestroyBullet", 3f);
	}

	//----------
	// 총알이 바라볼 대상이 있을 경우 그 방향을 바라본다!
	//----------
	void Update() {
		if (_LookTarget != null) {
			transform.LookAt(_LookTarget);
		}

		// A null controller skips the stop check, leaving only the timer and collisions to remove
		// the bullet.
		if (_Control_Input != null && !_Control_Input._bIsStart) {
			DestroyBullet();
		}
	}

	//----------
	// 충돌 시 소멸
	//----------
	void OnCollisionEnter (Collision collision) {
		if (collision.collider.tag == "Player") {
			return;
		} else {
			DestroyBullet();
		}
	}

	// 삭제
	void DestroyBullet() {
		Destroy(gameObject);
	}
}
