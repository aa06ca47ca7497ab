using UnityEngine;

public class Focus : MonoBehaviour
{
    public Transform focus;
    public float movingSpeed;
    public Transform bottom;
    // Start is called before the first frame update
    void Start()
    {
        movingSpeed = 0.5f;
    }

    // Update is called once per frame
    void Update()
    {
        // Rises until y passes 30, then pans left until x drops below -24, then stops; the bottom
        // moves in step.
        if (transform.position.y<= 30)
        {
            transform.position += transform.up * Time.deltaTime * movingSpeed;
            bottom.position += transform.up * Time.deltaTime * movingSpeed;
        }
        else if (transform.position.x >= -24)
        {
            // The horizontal pan runs at twice the vertical speed.
            transform.position += -transform.right * Time.deltaTime * movingSpeed*2;
            bottom.position += -transform.right * Time.deltaTime * movingSpeed*2;
        }
    }
}
