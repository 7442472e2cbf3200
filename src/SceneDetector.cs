/*
 * Keeps one persistent object that writes the active scene's name into the static
 * currentSceneName, in Start and again every frame. Other code can read the name without holding a
 * reference.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneDetector : MonoBehaviour
{
    public static string currentSceneName;
    private static SceneDetector instanceSceneDetector;

    // Método estático para acceder a la instancia
    public static SceneDetector Instance
    {
        get
        {
            return instanceSceneDetector;
        }
    }

    /// <summary>
    /// The first instance survives scene loads, and any later copy destroys itself.
    /// </summary>
    private void Awake()
    {
        // Si ya existe una instancia, destruye este objeto para evitar duplicados
        if (instanceSceneDetector == null)
        {
            instanceSceneDetector = this;
            DontDestroyOnLoad(gameObject); // Esto hace que el objeto persista entre escenas
        }
        else
        {
            Destroy(gameObject); // Si ya hay un objeto en la escena, destruye este
        }
    }

    
    void Start()
    {
        currentSceneName = SceneManager.GetActiveScene().name;

    }

   
    void Update()
    {
        currentSceneName = SceneManager.GetActiveScene().name;
        Debug.Log("Estás en la escena: " + currentSceneName);
    }
}
