/*
 * Keeps one controller across scene loads: the first Awake stores itself and survives loading, and
 * any later copy destroys its own object. Levels advance by build index, and home is scene 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CarGameMainController : MonoBehaviour
{
    public static CarGameMainController instance_;
    public static bool ShowArrows = true;

    public AudioManager AudioClass;
    public GameObject confettiParticle;

    void Awake()
    {
        if (!instance_)
        {
            instance_ = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance_ != this)
        {
            Destroy(gameObject);
        }
    }
    public AudioManager MainAudioManager()
    {
        return AudioClass;
    }
    public void LoadNextLevel()
    {
        // From the paint shop, build index 4, this loads scene 5.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void HomeButtonFunction()
    {
        SceneManager.LoadScene(0);
    }
}
