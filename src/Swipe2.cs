/*
 * Moves the player between lanes: releasing the left arrow or pressing the right one shifts the
 * target x by 5 units. Update slides the rigidbody's x toward that target and pushes it forward
 * every frame.
 */
using UnityEngine;

public class Swipe2 : MonoBehaviour
{

    public GameObject player;
    float xPosition;
    public float drift = 10f;
    public float speed = 10f;

    void Start()
    {
        xPosition = player.GetComponent<Rigidbody>().position.x;
    }

    void Update()
    {

        Vector3 temp = player.GetComponent<Rigidbody>().position;
        // With drift 10, a 5-unit lane change takes 0.5 s.
        temp.x = Mathf.MoveTowards(temp.x, xPosition, drift * Time.deltaTime);
        player.GetComponent<Rigidbody>().position = temp;
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            xPosition = xPosition - 5f;
        }
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            xPosition = xPosition + 5f;
        }
        player.GetComponent<Rigidbody>().AddForce(transform.forward * speed * Time.deltaTime, ForceMode.VelocityChange);

    }
}
