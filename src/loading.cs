/*
 * Fills the bar over waittime seconds (3 s by default), then loads scene 1 and sets splashScene so
 * the menu shows its splash ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
	public Image red;
	public bool coollingdown = true;
	public float waittime = 3.0f;
	// Update is called once per frame
	void Update()
	{
		if (coollingdown == true)
		{
			red.fillAmount += 1.0f / waittime * Time.deltaTime;
		}
		// fillAmount is clamped to 1, so this exact check is reached once the bar is full.
		if (red.fillAmount == 1)
		{
			UnityEngine.SceneManagement.SceneManager.LoadScene(1);
            ScoreController.Instance.splashScene = true;
		}



	}
}
