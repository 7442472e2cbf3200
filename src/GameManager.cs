/*
 * Runs a level's end states. Update restarts after a loss and toggles pause. WinGame saves a best
 * score for the current scene and fills the win panel's stars. LoseGame counts and saves a death
 * and plays a sound, and AddScore fills the in-level stars as points come in. The score built up
 * by AddScore is what WinGame compares with PlayerPrefs, so it has to be called during the level
 * before WinGame. Scores are stored under keys Score1 to Score16, which the level menu and
 * BotonControler.ResetScore share.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Shown by WinGame; while it is active, Escape no longer toggles pause.
    /// </summary>
    [SerializeField] private GameObject PanelWin;
    /// <summary>
    /// Shown by LoseGame; while it is active, Space reloads the scene and Escape is ignored.
    /// </summary>
    [SerializeField] private GameObject PanelLose;
    [SerializeField] private GameObject PanelPause;

    /// <summary>
    /// Stars collected in this level, starting from the serialized value and raised by AddScore.
    /// </summary>
    [SerializeField] public int score;

    /// <summary>
    /// In-level star images, each filled on the AddScore call that brings score to 1, 2 or 3.
    /// </summary>
    [SerializeField] private Image estrella1;
    [SerializeField] private Image estrella2;
    [SerializeField] private Image estrella3;

    /// <summary>
    /// Win-panel star images, filled from the saved best score for the scene rather than from this
    /// run.
    /// </summary>
    [SerializeField] private Image estrellaUI1;
    [SerializeField] private Image estrellaUI2;
    [SerializeField] private Image estrellaUI3;

    /// <summary>
    /// Source that LoseGame loads with clipLose and plays.
    /// </summary>
    [SerializeField] private AudioSource audioEfects;
    [SerializeField] private AudioClip clipLose;
    [SerializeField] public static int muertes;
    
    void Start()
    {
       
    }

    void Update()
    {
        // activeSelf checks only the panel itself. Reloading the scene builds a new manager, so
        // score returns to its serialized value.
        if (PanelLose.activeSelf && Input.GetKeyDown(KeyCode.Space))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        // Pause is only offered while neither end panel is in the hierarchy.
        if (!PanelLose.activeInHierarchy && !PanelWin.activeInHierarchy && Input.GetKeyDown(KeyCode.Escape))
        {
            // Each Escape flips the panel. For example, if it is hidden, pausa is true, so the
            // panel is shown and time stops; the next press reverses both.
            bool pausa = !PanelPause.activeInHierarchy;
            PanelPause.SetActive(pausa);
            // A timeScale of 0 freezes scaled time and FixedUpdate, which halts physics and the
            // rotating obstacles; 1 resumes them.
            Time.timeScale = pausa ? 0 : 1;
        }
    }

    /// <summary>
    /// Compares the scene name from SceneDetector with sixteen fixed names. Each match saves a best
    /// score and shows stars. If the name matches none of them, no branch runs and the win panel
    /// stays hidden.
    /// </summary>
    public void WinGame()
    {
        string currentScene = SceneDetector.currentSceneName;

        
        // "1- 0" uses key Score1.
        if (currentScene == "1- 0")
        {
            // Keeps the higher of this run and the stored best; a missing key reads as 0, so any
            // positive first score is saved. Example: stored 3, score 2 gives 2 > 3, which is
            // false, so 3 stays.
            if (score > PlayerPrefs.GetInt("Score1", 0))
            {
                PlayerPrefs.SetInt("Score1", score);
            }

            // The stars below show the saved best, so a weaker run still displays the earlier,
            // better result.
            PanelWin.SetActive(true);
            // Read back after the possible write, so it equals the larger of score and the old
            // best. For example, old best 1 and score 3 write 3, and 3 is read.
            int savedScore = PlayerPrefs.GetInt("Score1", 0);

            // Only 1, 2 or 3 fill stars, each case filling from the first one. A value of 0 or
            // above 3 fills none, leaving the images as set in the scene.
            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }
        
        // The key number is 1 plus the digit after "1- ", so "1- 1" uses Score2; the steps match
        // the block above.
        if (currentScene == "1- 1")
        {
            if (score > PlayerPrefs.GetInt("Score2", 0))
            {
                PlayerPrefs.SetInt("Score2", score);
            }

            PanelWin.SetActive(true);
            int savedScore = PlayerPrefs.GetInt("Score2", 0);

            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }
       
        // "1- 2" uses Score3, with the same compare, save and star steps.
        if (currentScene == "1- 2")
        {
            if (score > PlayerPrefs.GetInt("Score3", 0))
            {
                PlayerPrefs.SetInt("Score3", score);
            }

            PanelWin.SetActive(true);
            int savedScore = PlayerPrefs.GetInt("Score3", 0);

            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }

        // "1- 3" uses Score4.
        if (currentScene == "1- 3")
        {
            if (score > PlayerPrefs.GetInt("Score4", 0))
            {
                PlayerPrefs.SetInt("Score4", score);
            }

            PanelWin.SetActive(true);
            int savedScore = PlayerPrefs.GetInt("Score4", 0);

            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }

        // "1- 4" uses Score5.
        if (currentScene == "1- 4")
        {
            if (score > PlayerPrefs.GetInt("Score5", 0))
            {
                PlayerPrefs.SetInt("Score5", score);
            }

            PanelWin.SetActive(true);
            int savedScore = PlayerPrefs.GetInt("Score5", 0);


            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }

        // "1- 5" uses Score6.
        if (currentScene == "1- 5")
        {
            if (score > PlayerPrefs.GetInt("Score6", 0))
            {
                PlayerPrefs.SetInt("Score6", score);
            }

            PanelWin.SetActive(true);
            int savedScore = PlayerPrefs.GetInt("Score6", 0);

            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }
        
        // "1- 6" uses Score7.
        if (currentScene == "1- 6")
        {
            if (score > PlayerPrefs.GetInt("Score7", 0))
            {
                PlayerPrefs.SetInt("Score7", score);
            }

            PanelWin.SetActive(true);
            int savedScore = PlayerPrefs.GetInt("Score7", 0);

            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }
        
        // "1- 7" uses Score8, the last key of world one.
        if (currentScene == "1- 7")
        {
            if (score > PlayerPrefs.GetInt("Score8", 0))
            {
                PlayerPrefs.SetInt("Score8", score);
            }

            PanelWin.SetActive(true);
            int savedScore = PlayerPrefs.GetInt("Score8", 0);


            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }

        // World two starts at Score9, so the key number is 9 plus the digit after "2- ". For
        // example, "2- 3" gives Score12.
        if (currentScene == "2- 0")
        {
            if (score > PlayerPrefs.GetInt("Score9", 0))
            {
                PlayerPrefs.SetInt("Score9", score);
            }

            PanelWin.SetActive(true);
            int savedScore = PlayerPrefs.GetInt("Score9", 0);


            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }
        
        // "2- 1" uses Score10.
        if (currentScene == "2- 1")
        {
            if (score > PlayerPrefs.GetInt("Score10", 0))
            {
                PlayerPrefs.SetInt("Score10", score);
            }

            PanelWin.SetActive(true);
            int savedScore = PlayerPrefs.GetInt("Score10", 0);


            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }
        
        // "2- 2" uses Score11.
        if (currentScene == "2- 2")
        {
            if (score > PlayerPrefs.GetInt("Score11", 0))
            {
                PlayerPrefs.SetInt("Score11", score);
            }

            PanelWin.SetActive(true);
            int savedScore = PlayerPrefs.GetInt("Score11", 0);


            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }
        
        // "2- 3" uses Score12.
        if (currentScene == "2- 3")
        {
            if (score > PlayerPrefs.GetInt("Score12", 0))
            {
                PlayerPrefs.SetInt("Score12", score);
            }

            PanelWin.SetActive(true);
            int savedScore = PlayerPrefs.GetInt("Score12", 0);


            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }

        // "2- 4" uses Score13.
        if (currentScene == "2- 4")
        {
            if (score > PlayerPrefs.GetInt("Score13", 0))
            {
                PlayerPrefs.SetInt("Score13", score);
            }

            PanelWin.SetActive(true);
            int savedScore = PlayerPrefs.GetInt("Score13", 0);


            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }

        // "2- 5" uses Score14.
        if (currentScene == "2- 5")
        {
            if (score > PlayerPrefs.GetInt("Score14", 0))
            {
                PlayerPrefs.SetInt("Score14", score);
            }

            PanelWin.SetActive(true);
            int savedScore = PlayerPrefs.GetInt("Score14", 0);


            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }
        
        // "2- 6" uses Score15.
        if (currentScene == "2- 6")
        {
            if (score > PlayerPrefs.GetInt("Score15", 0))
            {
                PlayerPrefs.SetInt("Score15", score);
            }

            PanelWin.SetActive(true);
            int savedScore = PlayerPrefs.GetInt("Score15", 0);


            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }
        
        // "2- 7" uses Score16, the last key, which matches the last one ResetScore clears.
        if (currentScene == "2- 7")
        {
            if (score > PlayerPrefs.GetInt("Score16", 0))
            {
                PlayerPrefs.SetInt("Score16", score);
            }

            PanelWin.SetActive(true);
            int savedScore = PlayerPrefs.GetInt("Score16", 0);


            if (savedScore == 1)
                estrellaUI1.fillAmount = 1f;
            if (savedScore == 2)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
            }
            if (savedScore == 3)
            {
                estrellaUI1.fillAmount = 1f;
                estrellaUI2.fillAmount = 1f;
                estrellaUI3.fillAmount = 1f;
            }
        }
    }

    /// <summary>
    /// Showing the lose panel enables the Space restart and blocks pausing. The death is added to
    /// the shared GameStats count and saved at once, so the menu reads it on its next Awake.
    /// </summary>
    public void LoseGame()
    {
        PanelLose.SetActive(true);
        GameStats.muertes++; // Suma UNA muerte
        PlayerPrefs.SetInt("Muertes", GameStats.muertes); // Guarda inmediatamente
        PlayerPrefs.Save();
        // Replaces whatever clip audioEfects held; Play then starts the source with clipLose.
        audioEfects.clip = clipLose;
        audioEfects.Play();
    }

    /// <summary>
    /// Raises score by one per call. Each star image fills only on the call that reaches its
    /// number; for example, the third call makes score 3 and fills estrella3, while the earlier
    /// stars stay filled from their own calls.
    /// </summary>
    public void AddScore(int points)
    {
        score = score + 1;
        if (score == 1) estrella1.fillAmount = 1;
        if (score == 2) estrella2.fillAmount = 1;
        if (score == 3) estrella3.fillAmount = 1;
    }

}
