using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManage : MonoBehaviour
{
    public KeyCode key;
    public string LevelName;

    // Use this for initialization
    void Start()
    {
        Cursor.visible = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(key))
        {
            // Any key press reloads the named scene, so the same script serves restart and level
            // change.
            SceneManager.LoadScene(LevelName);
        }
            
    }
}
