using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void Quit()
    {
        Application.Quit();
    }
    public void Restart()
    {
        // Time scale survives a scene load, and the win screens leave it at zero.
        Time.timeScale = 1f;
        SceneManager.LoadScene("Demo");
    }
}
