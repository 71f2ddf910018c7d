using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviourSingleton<LevelManager>
{
    // Per level; Reset clears them before another level loads.
    private static int buckets = 0;
    private static int fullBuckets = 0;
    private static int staredPoints = 0;
    private static int maxStaredPoints = 0;

    /// <summary>
    /// Stars won by the last finish: 3 at the most star points, 2 at half of them, else 1.
    /// </summary>
    public int CompleteLevel { get; private set; }
    public bool slowdownBonusAdded = false;

    public static void Reset()
    {
        buckets = 0;
        fullBuckets = 0;
        staredPoints = 0;
        maxStaredPoints = 0;
    }

    public static void AddBucket()
    {
        buckets++;
    }

    public static void AddStaredBucket(int points)
    {
        maxStaredPoints += points;
    }

    public static void AddStaredBall(int points)
    {
        staredPoints += points;
    }

    public static void BucketFull()
    {
        fullBuckets++;
        if (fullBuckets == buckets)
            MonoBehaviourSingleton<LevelManager>.Instance.FinishLevel();
    }

    void Awake()
    {
        // A level starts unpaused, also when the previous one was left from its finish menu.
        Time.timeScale = 1;
    }

    void FinishLevel()
    {
        if (staredPoints >= maxStaredPoints)
            CompleteLevel = 3;
        else if (staredPoints * 2 >= maxStaredPoints)
            CompleteLevel = 2;
        else
            CompleteLevel = 1;

        // Saved under the scene's name, the key the level list reads; only a better result is kept.
        string key = SceneManager.GetActiveScene().name;
        int saved = PlayerPrefs.GetInt(key, 0);
        slowdownBonusAdded = CompleteLevel == 3 && saved < 3;
        if (CompleteLevel > saved)
            PlayerPrefs.SetInt(key, CompleteLevel);

        FinishParticles fp = FindObjectOfType<FinishParticles>();
        if (fp)
            fp.Play();

        Pause();
        EventManager.TriggerEvent("FinishLevel");
    }

    void Pause()
    {
        Time.timeScale = 0;
        EventManager.TriggerEvent("Pause");
    }

    public bool IsPaused()
    {
        return Time.timeScale == 0;
    }

    public void DoInGameMenu()
    {
        Pause();
        EventManager.TriggerEvent("InGameMenu");
    }

    public void UnpauseGame()
    {
        Time.timeScale = 1;
        EventManager.TriggerEvent("UnPause");
    }

    /// <summary>
    /// Empties the level; the buckets keep their registration, since their Start does not run again.
    /// </summary>
    public void RestartLevel()
    {
        fullBuckets = 0;
        staredPoints = 0;

        FinishParticles fp = FindObjectOfType<FinishParticles>();
        if (fp)
            fp.Stop();

        UnpauseGame();
        EventManager.TriggerEvent("RestartLevel");
    }

    public void ExitLevel()
    {
        Reset();
        UnpauseGame();
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// The next level's name, Level0_N at build index N, or string.Empty after the last level.
    /// </summary>
    public string NextLevel()
    {
        int next = SceneManager.GetActiveScene().buildIndex + 1;
        if (next < SceneManager.sceneCountInBuildSettings)
            return "Level" + 0 + "_" + next;
        return string.Empty;
    }
}
