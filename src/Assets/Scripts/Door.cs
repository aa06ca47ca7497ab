/*
 * Swaps the door sprite while the player is inside its trigger. The classroom door also becomes
 * solid once the player leaves it to the left, which starts formula spawning and shows the angel
 * and demon.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public Sprite[] sprites;
    public GameObject angel;
    public  GameObject demon;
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
        if (collision.name == "Player")
        {
            GetComponent<SpriteRenderer>().sprite = sprites[1];
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.name == "Player")
        {
            GetComponent<SpriteRenderer>().sprite = sprites[0];
            // Only the door named ClassRoomDoor closes, and only when the player exits on its left
            // side.
            if (transform.name == "ClassRoomDoor" && collision.transform.position.x < transform.position.x)
            {
                GetComponent<BoxCollider2D>().isTrigger = false;
                GameObject.Find("FormulaController").GetComponent<Formula>().start = true;
                angel.SetActive(true);
                demon.SetActive(true);
            }
        }
    }
}
