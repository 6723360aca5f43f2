/*
 * Button handlers that go back to the main scene or open an external web page in the browser.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AboutController : MonoBehaviour {

    public void ExitAbout()
    {
        SceneManager.LoadScene("main");
    }

    public void LinkToPixel()
    {
        Application.OpenURL("https://developer.example/page");
    }
}
