/*
 * Level select screen. Awake loads the saved death count into GameStats, and every frame each
 * level's star images are refreshed from its saved best score and the death text is rewritten.
 * Arrays map to keys in order: world one to Score1 through Score8 and world two to Score9 through
 * Score16, the keys GameManager.WinGame writes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;

public class MenuSelectionControler : MonoBehaviour
{
    [SerializeField] private Image[] Estrellas1_0;
    [SerializeField] private Image[] Estrellas1_1;
    [SerializeField] private Image[] Estrellas1_2;
    [SerializeField] private Image[] Estrellas1_3;
    [SerializeField] private Image[] Estrellas1_4;
    [SerializeField] private Image[] Estrellas1_5;
    [SerializeField] private Image[] Estrellas1_6;
    [SerializeField] private Image[] Estrellas1_7;

    [SerializeField] private Image[] Estrellas2_0;
    [SerializeField] private Image[] Estrellas2_1;
    [SerializeField] private Image[] Estrellas2_2;
    [SerializeField] private Image[] Estrellas2_3;
    [SerializeField] private Image[] Estrellas2_4;
    [SerializeField] private Image[] Estrellas2_5;
    [SerializeField] private Image[] Estrellas2_6;
    [SerializeField] private Image[] Estrellas2_7;
    
    [SerializeField] private TextMeshProUGUI muertesTexto;

    private void Awake()
    {
        // Loaded before any Update, so the first frame already shows the saved count; a missing
        // key gives 0.
        GameStats.muertes = PlayerPrefs.GetInt("Muertes", 0);
    }
    void Update()
    {
        // Polled every frame, so any PlayerPrefs change, such as from BotonControler.ResetScore,
        // shows on the next frame.
        ConfigurarEstrellas(Estrellas1_0, "Score1");
        ConfigurarEstrellas(Estrellas1_1, "Score2");
        ConfigurarEstrellas(Estrellas1_2, "Score3");
        ConfigurarEstrellas(Estrellas1_3, "Score4");
        ConfigurarEstrellas(Estrellas1_4, "Score5");
        ConfigurarEstrellas(Estrellas1_5, "Score6");
        ConfigurarEstrellas(Estrellas1_6, "Score7");
        ConfigurarEstrellas(Estrellas1_7, "Score8");

        ConfigurarEstrellas(Estrellas2_0, "Score9");
        ConfigurarEstrellas(Estrellas2_1, "Score10");
        ConfigurarEstrellas(Estrellas2_2, "Score11");
        ConfigurarEstrellas(Estrellas2_3, "Score12");
        ConfigurarEstrellas(Estrellas2_4, "Score13");
        ConfigurarEstrellas(Estrellas2_5, "Score14");
        ConfigurarEstrellas(Estrellas2_6, "Score15");
        ConfigurarEstrellas(Estrellas2_7, "Score16");
        muertesTexto.text = "Muertes: " + GameStats.muertes.ToString();

    }

    /// <summary>
    /// Fills the first puntuacion images and empties the rest. For example, a saved 2 with three
    /// images sets i=0 and i=1 to 1 and i=2 to 0. A score above the array length fills all of them.
    /// </summary>
    private void ConfigurarEstrellas(Image[] estrellas, string clavePuntuacion)
    {
        int puntuacion = PlayerPrefs.GetInt(clavePuntuacion, 0);
        for (int i = 0; i < estrellas.Length; i++)
        {
            estrellas[i].fillAmount = i < puntuacion ? 1 : 0;
        }
    }

}
