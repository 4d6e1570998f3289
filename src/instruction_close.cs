/*
 * Loads the first_page scene when its button handler is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class instruction_close : MonoBehaviour {
    public void button()
    {
        SceneManager.LoadScene("first_page");
    }
}
