/*
 * Animates the on-screen Space key, showing a pressed sprite on each press and returning to
 * sprites[0] on a timer.
 */
using UnityEngine;

public class Space : MonoBehaviour
{
    float timer;
    public Sprite[] sprites;
    public SpriteRenderer sr;
    // Start is called before the first frame update
    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime; 
        if (timer >0.2f)
        {
            timer = 0;
            // Pressed does not reset the timer, so the idle sprite returns at the next 0.2 s tick,
            // anywhere from one frame to 0.2 s after a press.
            if (sr.sprite!=sprites[0])
            {
                sr.sprite = sprites[0];
            }
        }
    }
    public void Pressed()
    {
        if (sr.sprite !=sprites[1])
        {
            sr.sprite = sprites[1];
        }
        else
        {
            if (sr.sprite != sprites[2])
            {
                sr.sprite = sprites[2];

            }
        }
    }
}
