/*
 * Handlers for UI buttons that reload or load scenes with a sound, clear saved scores and deaths,
 * toggle the credits and controls panels, and quit. Start looks up the SoundManager, which
 * replaces the serialized reference with whatever the scene holds, or with null.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BotonControler : MonoBehaviour
{
    [SerializeField] private SoundManager soundManager;
    [SerializeField] private GameObject Panel;
    [SerializeField] private GameObject PanelControles;
    // Start is called before the first frame update
    void Start()
    {
        soundManager = FindObjectOfType<SoundManager>();
    }

    public void RetryGame()
    {
        // The reload takes effect on the next frame, so the sound call below still runs.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        if (soundManager != null)
        {
            soundManager.PlaySoundBoing();
        }
        else
        {
            Debug.LogWarning("SoundManager no encontrado.");
        }
    }

    public void LoadSceneWithDelay(int indexScene)
    {
        // The load waits inside the coroutine, while the sound plays right away.
        StartCoroutine(LoadSceneCoroutine(indexScene));
        if (soundManager != null)
        {
            soundManager.PlaySoundBoing();
        }
        else
        {
            Debug.LogWarning("SoundManager no encontrado.");
        }
    }

    IEnumerator LoadSceneCoroutine(int indexScene)
    {
        // A realtime wait lets the load happen even when Time.timeScale is 0, as it is while
        // GameManager's pause panel is shown.
        yield return new WaitForSecondsRealtime(.5f);
        SceneManager.LoadScene(indexScene);
    }

    public void ResetScore()
    {
        // Keys Score1 to Score16 are the ones GameManager.WinGame writes for each scene and
        // MenuSelectionControler reads.
        PlayerPrefs.SetInt("Score1", 0);
        PlayerPrefs.SetInt("Score2", 0);
        PlayerPrefs.SetInt("Score3", 0);
        PlayerPrefs.SetInt("Score4", 0);
        PlayerPrefs.SetInt("Score5", 0);
        PlayerPrefs.SetInt("Score6", 0);
        PlayerPrefs.SetInt("Score7", 0);
        PlayerPrefs.SetInt("Score8", 0);
        PlayerPrefs.SetInt("Score9", 0);
        PlayerPrefs.SetInt("Score10", 0);
        PlayerPrefs.SetInt("Score11", 0);
        PlayerPrefs.SetInt("Score12", 0);
        PlayerPrefs.SetInt("Score13", 0);
        PlayerPrefs.SetInt("Score14", 0);
        PlayerPrefs.SetInt("Score15", 0);
        PlayerPrefs.SetInt("Score16", 0);
        GameStats.ResetMuertes();
        // Stores GameStats.muertes after the reset call, then Save writes all keys to disk.
        PlayerPrefs.SetInt("Muertes", GameStats.muertes);
        PlayerPrefs.Save();
    }

    public void PanelCreditos()
    {
        // activeInHierarchy is also false when a parent is inactive; in that case this sets the
        // panel active, but it still won't appear.
        if(Panel.activeInHierarchy == false)
        {
            Panel.SetActive(true);
        }
        else
        {
            Panel.SetActive(false);
        }
    }

    public void ShowControles()
    {
        if(PanelControles.activeInHierarchy == false)
        {
            PanelControles.SetActive(true);
        }
        else
        {
            PanelControles.SetActive(false);
        }
    }

    public void Quit()
    {
        Application.Quit();
    }
}
