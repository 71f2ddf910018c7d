/*
 * Base for every test class: xUnit builds one instance per test, so the constructor resets the
 * static state (saved prefs, receipts, banner, platform, time scale and level manager) and starts
 * a three-level host. The assembly attribute keeps tests from sharing that state in parallel. Play
 * and Wall build a level or a wall that is ready for asserts.
 */
using Billing;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on the main menu of a three-level build, with nothing saved.</summary>
public abstract class Fresh
{
    protected Fresh()
    {
        PlayerPrefs.DeleteAll();
        Store.receipts.Clear();
        Advertisement.HideBanner();
        Application.platform = RuntimePlatform.LinuxPlayer;
        Time.timeScale = 1;
        LevelManager.Reset();
        Host.Start(3);
    }

    protected static Host.Level Play(string scene)
    {
        SceneManager.LoadScene(scene);
        return Host.BuildLevel();
    }

    protected static DestroyBall Wall(Color color, params Vector2[] outline)
    {
        var wall = Host.Add<DestroyBall>("Wall");
        wall.color = color;
        wall.GetComponent<PolygonCollider2D>().points = outline;
        wall.gameObject.SetActive(true);
        // One frame lets the wall take up its new outline before it is returned.
        Engine.Frame();
        return wall;
    }

    protected static bool Shown(Behaviour canvas) => canvas.GetComponent<Canvas>().enabled;
    protected static string Counter(Bucket bucket) => bucket.GetComponentInChildren<TextMesh>().text;
}
