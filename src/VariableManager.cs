/*
 * Holds the sport selection as a scene-wide singleton and loads the "Overworld" scene at start.
 * The sport, golf variation and baseball variation indices each cycle through their enum's
 * members, wrapping at both ends. SportManager reads and advances the sport index through
 * Instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class VariableManager : MonoBehaviour
{
    public static VariableManager Instance;
    private int currentSport;
    private enum sports { golf, baseball, football, archery};
    private int currentGolfSport;
    private enum golfSports {iron, putter, driver}
    private int currentBaseballSport;
    private enum baseballSports {tball, pitching}

    void Awake()
    {
        // The first instance to wake becomes Instance. Later ones only log a warning and keep
        // running.
        if (Instance == null)
            Instance = this;
        else
            Debug.Log("Warning: mulitple " + this + " in scene!");
    }

    void Start()
    {
        RestartSports();
        CustomLoadScene("Overworld");
    }

    public int GetCurrentSport()
    {
        return currentSport;
    }

    public void ChangeSport(int direction)
    {
        currentSport += direction;

        // The wrap check looks for exactly the member count, so it relies on steps of +1 or -1.
        // Example: with four sports, 3 + 1 gives 4 and wraps to 0, and 0 - 1 gives -1 and wraps to
        // 3.
        if (currentSport == System.Enum.GetNames(typeof(sports)).Length)
        {
            currentSport = 0;
        }
        else if  (currentSport < 0)
        {
            currentSport = System.Enum.GetNames(typeof(sports)).Length - 1;
        }
    }

    public void ChangeGolfSport(int direction)
    {
        currentGolfSport += direction;

        if (currentGolfSport == System.Enum.GetNames(typeof(golfSports)).Length)
        {
            currentGolfSport = 0;
        }
        else if (currentGolfSport < 0)
        {
            currentGolfSport = System.Enum.GetNames(typeof(golfSports)).Length - 1;
        }
    }

    public void ChangeBaseballSport(int direction)
    {
        currentBaseballSport += direction;

        if (currentBaseballSport == System.Enum.GetNames(typeof(baseballSports)).Length)
        {
            currentBaseballSport = 0;
        }
        else if (currentBaseballSport < 0)
        {
            currentBaseballSport = System.Enum.GetNames(typeof(baseballSports)).Length - 1;
        }
    }

    public void RestartSports()
    {
        currentSport = 0;
        currentGolfSport = 0;
        currentBaseballSport = 0;
    }

    public void CustomLoadScene(string scene)
    {
        // Loads by name, replacing the scenes that are currently open.
        SceneManager.LoadScene(scene);
    }
}
