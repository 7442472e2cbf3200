/*
 * Drives the level-select buttons from saved progress. Start locks all fifteen buttons, then every
 * frame Update reads the PlayerPrefs keys Score1 to Score15 and makes button i interactable only
 * when key Score(i+1) holds at least 1. Because the state is recomputed from storage each frame,
 * the buttons follow saved data within a frame of it changing, and ResetUILevels locks them only
 * until the next Update. The Boton array must hold at least fifteen entries, each with a Button
 * component, or the indexing and GetComponent calls fail.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ActivadorBotones : MonoBehaviour
{
    /// <summary>
    /// Order matters here: index i is gated by the key Score(i+1), so Boton[0] follows Score1 and
    /// Boton[14] follows Score15. Buttons not placed in this array, such as the main-page one, are
    /// never touched.
    /// </summary>
    [SerializeField] private GameObject[] Boton;//array de botons on ficarem els botons que volem que es desbloquegin depsuer de completar un nivell.

    /// <summary>
    /// Start runs before the first Update, so any button whose key is already at least 1 is
    /// unlocked again in the same frame. This lock only sets the state before those checks run.
    /// </summary>
    void Start()
    {
        //inicialment tots els botons estan desactivats (per defecte)
        //NOTA : tots els botons estaran desactivats excepte el boto a la pàgina principal
        Boton[0].GetComponent<Button>().interactable = false;
        Boton[1].GetComponent<Button>().interactable = false;
        Boton[2].GetComponent<Button>().interactable = false;
        Boton[3].GetComponent<Button>().interactable = false;
        Boton[4].GetComponent<Button>().interactable = false;
        Boton[5].GetComponent<Button>().interactable = false;
        Boton[6].GetComponent<Button>().interactable = false;
        Boton[7].GetComponent<Button>().interactable = false;
        Boton[8].GetComponent<Button>().interactable = false;
        Boton[9].GetComponent<Button>().interactable = false;
        Boton[10].GetComponent<Button>().interactable = false;
        Boton[11].GetComponent<Button>().interactable = false;
        Boton[12].GetComponent<Button>().interactable = false;
        Boton[13].GetComponent<Button>().interactable = false;
        Boton[14].GetComponent<Button>().interactable = false;
    }
    private void Update()
    {
        //cada boto es desbloqueja si la puntuacio guardada del seu nivell es com a minim 1.
        if (PlayerPrefs.GetInt("Score1")>=1)
        {//primera posiciio del array que conte la informacio de l'escena 
            Boton[0].GetComponent<Button>().interactable = true;
        }
        else { Boton[0].GetComponent<Button>().interactable = false; }

        if(PlayerPrefs.GetInt("Score2") >= 1)
        {
            Boton[1].GetComponent<Button>().interactable = true;
        }
        else { Boton[1].GetComponent<Button>().interactable = false; }

        if (PlayerPrefs.GetInt("Score3") >= 1)
        {
            Boton[2].GetComponent<Button>().interactable = true;
        }
        else { Boton[2].GetComponent<Button>().interactable = false; }

        if (PlayerPrefs.GetInt("Score4") >= 1)
        {
            Boton[3].GetComponent<Button>().interactable = true;
        }
        else { Boton[3].GetComponent<Button>().interactable = false; }
        if (PlayerPrefs.GetInt("Score5") >= 1)
        {
            Boton[4].GetComponent<Button>().interactable = true;
        }
        else { Boton[4].GetComponent<Button>().interactable = false; }
        if (PlayerPrefs.GetInt("Score6") >= 1)
        {
            Boton[5].GetComponent<Button>().interactable = true;
        }
        else { Boton[5].GetComponent<Button>().interactable = false; }
        if (PlayerPrefs.GetInt("Score7") >= 1)
        {
            Boton[6].GetComponent<Button>().interactable = true;
        }
        else { Boton[6].GetComponent<Button>().interactable = false; }
        if (PlayerPrefs.GetInt("Score8") >= 1)
        {
            Boton[7].GetComponent<Button>().interactable = true;
        }
        else { Boton[7].GetComponent<Button>().interactable = false; }
        if (PlayerPrefs.GetInt("Score9") >= 1)
        {
            Boton[8].GetComponent<Button>().interactable = true;
        }
        else { Boton[8].GetComponent<Button>().interactable = false; }
        if (PlayerPrefs.GetInt("Score10") >= 1)
        {
            Boton[9].GetComponent<Button>().interactable = true;
        }
        else { Boton[9].GetComponent<Button>().interactable = false; }
        if (PlayerPrefs.GetInt("Score11") >= 1)
        {
            Boton[10].GetComponent<Button>().interactable = true;
        }
        else { Boton[10].GetComponent<Button>().interactable = false; }
        if (PlayerPrefs.GetInt("Score12") >= 1)
        {
            Boton[11].GetComponent<Button>().interactable = true;
        }
        else { Boton[11].GetComponent<Button>().interactable = false; }
        if (PlayerPrefs.GetInt("Score13") >= 1)
        {
            Boton[12].GetComponent<Button>().interactable = true;
        }
        else { Boton[12].GetComponent<Button>().interactable = false; }
        if (PlayerPrefs.GetInt("Score14") >= 1)
        {
            Boton[13].GetComponent<Button>().interactable = true;
        }
        else { Boton[13].GetComponent<Button>().interactable = false; }
        // The last check maps Boton[14] to Score15. Adding a level needs a matching key, a check
        // here, lock lines in Start and ResetUILevels, and a larger array.
        if (PlayerPrefs.GetInt("Score15") >= 1)
        {
            Boton[14].GetComponent<Button>().interactable = true;
        }
        else { Boton[14].GetComponent<Button>().interactable = false; };
               
    }

    /// <summary>
    /// Update re-reads Score1 to Score15 on the next frame. The buttons therefore stay locked only
    /// if those keys are also removed or set below 1.
    /// </summary>
    public void ResetUILevels()
    {
        //tots els botons desactivats (per defecte)
        Boton[0].GetComponent<Button>().interactable = false;
        Boton[1].GetComponent<Button>().interactable = false;
        Boton[2].GetComponent<Button>().interactable = false;
        Boton[3].GetComponent<Button>().interactable = false;
        Boton[4].GetComponent<Button>().interactable = false;
        Boton[5].GetComponent<Button>().interactable = false;
        Boton[6].GetComponent<Button>().interactable = false;
        Boton[7].GetComponent<Button>().interactable = false;
        Boton[8].GetComponent<Button>().interactable = false;
        Boton[9].GetComponent<Button>().interactable = false;
        Boton[10].GetComponent<Button>().interactable = false;
        Boton[11].GetComponent<Button>().interactable = false;
        Boton[12].GetComponent<Button>().interactable = false;
        Boton[13].GetComponent<Button>().interactable = false;
        Boton[14].GetComponent<Button>().interactable = false;
    }
}
