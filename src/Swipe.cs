using UnityEngine;

public class Swipe : MonoBehaviour
{

    public GameObject playerObj;
    public Transform player;
	public float jumpSpeed = 8f;
    public float gravity = 20F;
	private Vector3 moveDirection = Vector3.zero;
    private Vector2 fp;
    private Vector2 lp;

    private bool isGrounded;

    public GameObject gameOverMenu;
    public GameObject gameView;

    bool movePlayerLeft, movePlayerRight;
    float startTime;
    float journeyLength;

    public float speed = 1f;
    public float drift = 1f;
    float xPosition;
    Rigidbody rigidbody;

    Vector3 startMarker;
    Vector3 endMarkerLeft;
    Vector3 endMarkerRight;

    void Start()
    {
        // xPosition is the target lane x, and Update pulls the rigidbody toward it every frame.
        xPosition = player.GetComponent<Rigidbody>().position.x;
    }

    public void InitSwipe(){

        startTime = Time.time;
        movePlayerLeft = movePlayerRight = false;


        startMarker = player.transform.position;
        // The lerp targets sit one 5-unit lane either side of the position at the time InitSwipe is
        // called, the same lane that MoveLeft and MoveRight set as xPosition.
        endMarkerLeft = new Vector3(startMarker.x - 5f, startMarker.y, startMarker.z);
        endMarkerRight = new Vector3(startMarker.x + 5f, startMarker.y, startMarker.z);

    }

     void OnCollisionEnter(Collision collision)
    {
        Debug.Log("outside");
        if (collision.gameObject.tag == "obstacles")
        {

            Debug.Log("obstacle");
            player.GetComponent<PlayerMove>().enabled = false;
            player.GetComponent<Animation>().Play("idle");
            player.GetComponent<Swipe>().enabled = false;
            gameView.SetActive(false);
            gameOverMenu.SetActive(true);

            // The counter is kept in PlayerPrefs across sessions, so the ad shows on every second
            // game over (2, 4, 6 ...).
            int gameOverCounter = PlayerPrefs.GetInt("GameOverCounter", 0);
            gameOverCounter++;
            PlayerPrefs.SetInt("GameOverCounter", gameOverCounter);
             
            if(gameOverCounter%2 == 0){
                Debug.Log("*** CALLING AD ***");
				// An object tagged "AdsManager" must exist when the ad is due.
				GameObject.FindGameObjectWithTag("AdsManager").gameObject.GetComponent<AdsManager>().ShowAdmobInterstitial();

            }
        }
    }

    void OnCollisionExit(Collision collision)
    {


        if (collision.gameObject.tag == "patch" && !isGrounded)
        {
            Debug.Log("grounded");
            isGrounded = true;
            player.GetComponent<Animation>().Play("run");
        }
    }
    public void MoveLeft()
    {
        movePlayerLeft = true;
        // Only the target moves here. The slide itself happens in Update at drift units per
        // second.
        xPosition = xPosition - 5f;
        player.GetComponent<Rigidbody>().AddForce(transform.forward * speed * Time.deltaTime, ForceMode.VelocityChange);
  
    }

    public void MoveRight()
    {
        movePlayerRight = true;
        xPosition = xPosition + 5f;
        player.GetComponent<Rigidbody>().AddForce(transform.forward * speed * Time.deltaTime, ForceMode.VelocityChange);

    }

    // Update is called once per frame

    void Update()
    {

        Vector3 temp = player.GetComponent<Rigidbody>().position;
        // MoveTowards limits each step to drift * deltaTime. With drift 1, a 5-unit lane change
        // takes 5 s.
        temp.x = Mathf.MoveTowards(temp.x, xPosition, drift * Time.deltaTime);
        player.GetComponent<Rigidbody>().position = temp;

        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Began)
            {
                fp = touch.position;
                lp = touch.position;
            }
            if (touch.phase == TouchPhase.Moved)
            {
                lp = touch.position;
            }
            if (touch.phase == TouchPhase.Ended)
            {
                // The swipe threshold is 80 screen pixels. fp.x - lp.x > 80 means the finger moved
                // left.
                if (fp.x - lp.x > 80)
                {
                    xPosition = xPosition - 5f;
                    player.GetComponent<Rigidbody>().AddForce(transform.forward * speed * Time.deltaTime, ForceMode.VelocityChange);
                }
                // The upward-swipe test is chained to this right-swipe test only. A left swipe
                // that also rises more than 80 pixels therefore both moves and jumps.
                if (fp.x - lp.x < -80)
                {
                    xPosition = xPosition + 5f;
                    player.GetComponent<Rigidbody>().AddForce(transform.forward * speed * Time.deltaTime, ForceMode.VelocityChange);

                }

                else if (fp.y - lp.y < -80)
                {
                    player.GetComponent<Animation>().Stop("run");
                    player.GetComponent<Animation>().Play("jump_pose");
                    isGrounded = false;
                    if (isGrounded)
                    {
                        player.GetComponent<Animation>().Play("run");

                    }
                }


            }
        }

        if (movePlayerLeft)
        {

            if (player.transform.position.x <= endMarkerLeft.x)
            {
                movePlayerLeft = false;
                // Snapping to the marker ends the move on the exact lane x.
                player.transform.position = new Vector3(endMarkerLeft.x, player.transform.position.y, player.transform.position.z);
            }
            else
            {
                // Distance moved equals elapsed time times speed..

                float distanceCovered1 = (Time.time - startTime) * 1f;

                // Fraction of journey completed equals current distance divided by total distance.
                journeyLength = Vector3.Distance(startMarker, endMarkerLeft);
                // Distance grows at 1 unit per second, so a 5-unit journey reaches a fraction of 1
                // after 5 s. Lerp clamps any fraction above 1.
                float fracJourney1 = distanceCovered1 / journeyLength;

                // Set our x as a fraction of the distance between the markers; y and z run on.
                player.transform.position = new Vector3(Vector3.Lerp(startMarker, endMarkerLeft, fracJourney1).x, player.transform.position.y, player.transform.position.z);
            }

        }
        else if (movePlayerRight)
        {
            if (player.transform.position.x >= endMarkerRight.x)
            {
                movePlayerRight = false;
                player.transform.position = new Vector3(endMarkerRight.x, player.transform.position.y, player.transform.position.z);
            }
            else
            {
                // Distance moved equals elapsed time times speed..
                float distanceCovered2 = (Time.time - startTime) * 1f;
                // Fraction of journey completed equals current distance divided by total distance.
                journeyLength = Vector3.Distance(startMarker, endMarkerRight);
                float fracJourney2 = distanceCovered2 / journeyLength;
                // Set our x as a fraction of the distance between the markers; y and z run on.
                player.transform.position = new Vector3(Vector3.Lerp(startMarker, endMarkerRight, fracJourney2).x, player.transform.position.y, player.transform.position.z);
            }

        }

    }
}
