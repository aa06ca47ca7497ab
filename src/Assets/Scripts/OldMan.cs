/*
 * Reacts to the player entering its trigger. Until a chair is delivered, it shows its first child
 * and activates the angel and demon. When the player arrives carrying a chair, it takes the chair
 * and switches to the chair sprite, and from then on it shows its second child instead.
 */
using UnityEngine;

public class OldMan : MonoBehaviour
{
    public Sprite chair;
    bool gotChair;
    public GameObject angel;
    public GameObject demon;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.name =="Player")
        {
            if (collision.GetComponent<Player>().withChair)
            {
                gotChair = true;
                // GiveChair clears the player's carried chair, doubles its speed back and sets the
                // camera speed to 1.
                collision.GetComponent<Player>().GiveChair();
                transform.GetChild(1).gameObject.SetActive(true);
                GetComponent<SpriteRenderer>().sprite= chair;
            }
            else if (gotChair)
            {
                transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(0).gameObject.SetActive(true);
                angel.SetActive(true);
                demon.SetActive(true);
            }
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.name=="Player")
        {
            // After the chair is delivered, leaving also hides the angel and demon.
            if (gotChair)
            {
                transform.GetChild(1).gameObject.SetActive(false);
                angel.SetActive(false);
                demon.SetActive(false);
            }
            else
            {
                transform.GetChild(0).gameObject.SetActive(false);

            }
        }
    }
    
}
