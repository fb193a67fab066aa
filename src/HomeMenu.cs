/*
 * Menu button handlers. Settings toggles a panel, replay and home load scenes by build index, and
 * the other buttons only log.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeMenu : MonoBehaviour
{
    public GameObject SettingPanel;
    public GameObject MoreGamePanel;
    public GameObject MenuPanel;
    public GameObject RatePanel;
    public GameObject ContainSettingPanel;
    /// <summary>
    /// Flips the remembered state and shows or hides the settings container to match.
    /// </summary>
    public void _Setting()
    {
        state = !state;
        ContainSettingPanel.SetActive(state);
    }
    public void _OffAdsButton()
    {
        Debug.Log("Ads has off");
    }
    public void _MuteMusicButton()
    {
        Debug.Log("Click to mute music");
    }
    public void _OnMusicButton()
    {
        Debug.Log("Click to on music ");
    }
    public void _ViBrateButton()
    {
        Debug.Log("Click to on Vibrate ");
    }
    public void _RePlayGameButton()
    {
        // Loads the scene at build index 2.
        SceneManager.LoadScene(2);
    }
    public void _HomeButton()
    {
        // Loads the scene at build index 0.
        SceneManager.LoadScene(0);
    }
    public void _ShareButton()
    {
        Debug.Log("Click To Share for Friend and everyone");
    }
    bool state;
}
