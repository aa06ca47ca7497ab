using UnityEngine;

public class Formula : MonoBehaviour
{
    public Transform[] spawns;
    public float spawnTimer;
    public GameObject formulaPre;
    public bool start;
    // Start is called before the first frame update
    void Start()
    {
        start = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (start)
        {
            spawnTimer += Time.deltaTime;
            // Spawns once every two seconds after start is set; the index runs 0 to 5, so spawns
            // needs at least six entries.
            if (spawnTimer > 2)
            {
                Instantiate(formulaPre).transform.position = spawns[Random.Range(0, 6)].position;
                spawnTimer = 0;
            }
        }
    }

}
