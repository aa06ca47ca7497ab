/*
 * Moves a platform back and forth between two points at 3 units per second, and speeds up the
 * camera when the player lands on it.
 */
using UnityEngine;

public class Lift : MonoBehaviour
{
    public Transform[] points;
    public bool goingUp;
    public Focus cam;
    // Start is called before the first frame update
    void Start()
    {
        goingUp = true;
    }

    // Update is called once per frame
    void Update()
    {
        
        if(goingUp)
        {
            transform.position = Vector2.MoveTowards(transform.position, points[0].position, Time.deltaTime * 3f);
        }
        else
        {
            transform.position = Vector2.MoveTowards(transform.position, points[1].position, Time.deltaTime * 3f);

        }
        // Within 0.1 units of points[0] the lift heads for points[1], and near points[1] it heads
        // back. MoveTowards never overshoots, so the check is met as soon as a target is reached.
        if(Vector2.Distance(transform.position, points[0].position)<0.1f)
        {
            goingUp = false;
        }
        else if (Vector2.Distance(transform.position, points[1].position) < 0.1f)
        {
            goingUp=true;
        }
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.name=="Player")
        {
            cam.movingSpeed = 3;
        }
    }
}
