using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayGameController : MonoBehaviour
{
    public Button TapToPlayButton;
    bool state = true;

    public void Awake()
    {
        Time.timeScale = 0;
    }

    //user click to resume to back the game
    public void Resume()
    {
        SceneManager.LoadScene(2);
    }

    //user click to exit to quit game
    public void ExitGame()
    {
        Application.Quit();
    }

    private void OnCollisionEnter2D(Collision2D targer)
    {
        if (targer.gameObject.tag == "BoxEndGame")
        {
            SceneManager.LoadScene(3);
        }
    }
    public void TapToPlay()
    {
        state = !state;
        Debug.Log("tap to play is success");
        TapToPlayButton.gameObject.SetActive(state);
    }
}
