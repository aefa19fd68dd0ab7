using UnityEngine;

public class PlayerMove : MonoBehaviour
{

	public float speed = 10f;

	// While enabled, runs the player forward along z; Swipe disables it at game over.
	void Update()
	{
		transform.position = transform.position + Vector3.forward * speed * Time.deltaTime;
	}
}
