/*
 * Drives the player through two phases: first a wake-up minigame where Space presses fill a
 * draining bar, then platform movement with a jump. It also tracks a knowledge score whose bounds
 * end the game with an angel or demon win, and it handles wheelchair pickup and level edges.
 * Update samples key presses and FixedUpdate applies them, with jumpPressed carrying a W press
 * between the two.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class Player : MonoBehaviour
{
    [SerializeField]
    private bool wakeUp;
    [SerializeField]
    private float wakeUpCount;
    [SerializeField]
    private float wakeUpTimer;    
    [SerializeField]
    private bool jumping;
    /// <summary>
    /// Set in Update and cleared at the end of every FixedUpdate, so a press that is not used in
    /// the next physics step is dropped.
    /// </summary>
    bool jumpPressed;
    public Focus cam;
    Rigidbody2D rigid;
    float jumpForce;
    float jumpTimer;
    public bool withChair;
    public float speed;
    public Transform bed;
    public Sprite emptyBed;
    public Slider wakeUpBar;
    public Space space;
    private Animator moveAnimator;
    private Vector2 movement;
    float deltaX;
    float horizontal;
    float vertical;
    float deltaY;
    public int knowledgeCount;
    public Transform[] angels;
    public Transform[] demons;
    public Slider knowledgeBar;
    public GameObject angelWin;
    public GameObject demonWin;
    // Start is called before the first frame update
    void Start()
    {
        knowledgeCount = 5;
        knowledgeBar.value = knowledgeCount;
        withChair = false;
        
        moveAnimator = GetComponent<Animator>();
        jumpForce = 10;
        speed = 10;
        rigid=GetComponent<Rigidbody2D>();
        wakeUp = false;
        wakeUpCount = 0;
        wakeUpBar.value = 0;
        jumping = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The bar drains by 0.2 each time at least 0.05 s has passed, which is at most 4 per
        // second. Without LeftControl, pressing slower than about four times a second therefore
        // never reaches 20.
        if (!wakeUp)
        {
            wakeUpTimer += Time.deltaTime;
            if (wakeUpTimer>=0.05f)
            {
                wakeUpTimer = 0;
                if (wakeUpCount >0)
                {
                    wakeUpCount-=0.2f;
                }
            }
            wakeUpBar.value = wakeUpCount;
            
        }
        if (Input.GetKeyDown(KeyCode.Space)&& !wakeUp)
        {
            if (Input.GetKey(KeyCode.LeftControl))
            {
                // Holding LeftControl adds 20 extra, so a single press wakes the player
                // immediately.
                wakeUpCount += 20;
            }
            wakeUpCount++;
            space.Pressed();
            if (wakeUpCount >= 20)
            {
                wakeUp = true;
                bed.GetComponent<SpriteRenderer>().sprite = emptyBed;
                GetComponent<SpriteRenderer>().enabled=true;
                wakeUpBar.gameObject.SetActive(false);
                space.gameObject.SetActive(false);
                demons[0].gameObject.SetActive(false);
                angels[0].gameObject.SetActive(false);
            }
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            jumpPressed = true;
        }
    }
    public void GiveChair()
    {
        withChair =false;
        moveAnimator.SetBool("Chair", false);
        speed *= 2;
        cam.movingSpeed = 1;

    }
    private void FixedUpdate()
    {
        if (wakeUp)
        {
            if (jumpPressed && !jumping)
            {
                jumping = true;
                rigid.AddForce(Vector2.up * jumpForce, ForceMode2D.Impulse);
            }
            // Input is read only while not jumping, so during a jump movement keeps its last value
            // and the player carries its horizontal motion through the air. deltaX keeps the last
            // clear direction for the animator even after input stops.
            if (!jumping)
            {
                horizontal = Input.GetAxis("Horizontal");
                movement = new Vector2(horizontal, 0);
                if (movement.magnitude > 0.1f)
                {
                    deltaX = horizontal;
                }
                moveAnimator.SetFloat("Speed", deltaX);
                moveAnimator.SetFloat("Magnitude", movement.magnitude);
            }
            
        }
        transform.position += (Vector3)movement * Time.fixedDeltaTime * speed;
        // Horizontal motion comes only from moving the transform, so the rigidbody's x velocity is
        // zeroed and only gravity and jumps act through physics.
        rigid.velocity = new Vector2(0, rigid.velocity.y);
        jumpPressed = false;
        if (Input.GetKeyDown(KeyCode.Q))
        {
            print(rigid.velocity);
        }
    }
    public void GotKnowledge()
    {
        knowledgeCount++;
        knowledgeBar.value = knowledgeCount;
        // Starting from 5, five net gains end the game. A timeScale of 0 freezes play until
        // Restart in ButtonController sets it back to 1.
        if (knowledgeCount >=10)
        {
            Time.timeScale = 0;
            angelWin.SetActive(true);
        }
    }
    public void LoseKnowledge()
    {
        knowledgeCount--;
        knowledgeBar.value=knowledgeCount;
        if (knowledgeCount <= 0)
        {
            Time.timeScale = 0;
            demonWin.SetActive(true);

        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag =="Edge")
        {
            SceneManager.LoadScene("Demo");
        }
        if (collision.name =="WheelChair")
        {
            withChair = true;
            moveAnimator.SetBool("Chair", true);
            collision.gameObject.SetActive(false);
            cam.movingSpeed = 0;
            // Speed drops from 10 to 5 and the camera stops; GiveChair later doubles the speed
            // back to 10.
            speed /= 2;
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "Floor")
        {
            jumping = false;
        }
    }

}
