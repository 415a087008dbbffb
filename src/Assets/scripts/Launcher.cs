/*
 * Shows three logo objects one after another and then loads the GameStart scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Launcher : MonoBehaviour {

    public GameObject[] logo;

	// Use this for initialization
	void Start () {
        StartCoroutine(setLogo());
    }

    /// <summary>
    /// Hides logo 0 and shows logo 1 after 2 s, then switches to logo 2 after 2 more seconds, then
    /// loads the scene 0.5 s later. The logo array needs at least three entries.
    /// </summary>
    IEnumerator setLogo()
    {
        yield return new WaitForSeconds(2.0f);
        logo[0].SetActive(false);
        logo[1].SetActive(true);
        yield return new WaitForSeconds(2.0f);
        logo[1].SetActive(false);
        logo[2].SetActive(true);
        yield return new WaitForSeconds(0.5f);
        startGame();
    }

    void startGame()
    {
        SceneManager.LoadScene("GameStart");
    }
}
