/*
 * Tests play inside a level: bucket counters, finish-menu stars and how they are saved, the pause
 * and finish menus, the camera animator, the shock-wave pool and walls that destroy balls. Each
 * test feeds balls through Host, advances with Engine.Frame, and then reads components,
 * PlayerPrefs and the active scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class LevelTests : Fresh
{
    [Fact]
    public void BucketCountsItsColourOnlyAndStarsWhenEveryBallIsAStar()
    {
        var level = Play("Level0_1");
        // A blue ball must not count in the red bucket, and the red ball is made to leave again.
        // The counter back at its starting 3 shows that leaving undoes the entry.
        Host.Drop(level.red, Host.Blue, false);
        Collider2D leaving = Host.Drop(level.red, Color.red, false);
        Host.Contact("OnTriggerExit2D", leaving, level.red.GetComponent<Collider2D>());
        Engine.Frame();
        Assert.Equal("3", Counter(level.red));
        Assert.Equal(2, level.red.GetComponent<AudioSource>().played.Count(c => c.name == "ball"));

        // Fill's flags are each ball's star state; red's four star balls empty its counter and
        // start its particles, while blue's plain balls do not.
        Host.Fill(level.red, Color.red, true, true, true, true);
        Host.Fill(level.blue, Host.Blue, false, false, false);
        Engine.Frame();
        Assert.Equal("0", Counter(level.red));
        Assert.True(level.red.GetComponent<ParticleSystem>().isPlaying);
        Assert.False(level.blue.GetComponent<ParticleSystem>().isPlaying);
        Assert.Contains(level.red.GetComponent<AudioSource>().played, c => c.name == "fullStared");
        // 4 star balls and the 5 bonus make 9 of 16 points: 2 stars, 1 without the bonus.
        Assert.Equal(2, level.finishMenu.starsAnim.parameters["Stars"]);

        // Restart must refill the counter to 3 and stop the particles.
        level.hud.RestartGame();
        Engine.Frame();
        Assert.Equal("3", Counter(level.red));
        Assert.False(level.red.GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void FinishingAMiddleLevelSavesItsStarsAndOffersTheNext()
    {
        var level = Play("Level0_2");
        // Six star balls give 3 stars, which are saved with the scene name as the PlayerPrefs key.
        Host.Fill(level.red, Color.red, true, true, true);
        Host.Fill(level.blue, Host.Blue, true, true, true);
        Engine.Frame();
        Assert.True(Shown(level.finishMenu));
        Assert.Equal(3, level.finishMenu.starsAnim.parameters["Stars"]);
        Assert.Equal(3, PlayerPrefs.GetInt("Level0_2", 0));
        Assert.True(level.finishMenu.slowdownBonusImage.gameObject.activeSelf);
        Assert.All(level.particles.GetComponentsInChildren<ParticleSystem>(), ps => Assert.True(ps.isPlaying));

        Host.Click(level.finishMenu.nextLevelButton);
        Assert.Equal("Level0_3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheLastLevelKeepsItsBestStarsAndRestartsWithItsBuckets()
    {
        var level = Play("Level0_3");
        // Each tuple is (star balls, stars won this round, stars saved). Round one saves 1 and
        // round two raises it to 2. Round three wins only 1, yet the saved value stays 2 because a
        // worse result is not written.
        foreach (var (star, won, saved) in new[] { (false, 1, 1), (true, 2, 2), (false, 1, 2) })
        {
            // A full star bucket makes 8 of 16 points: half, 2 stars.
            Host.Fill(level.red, Color.red, star, star, star);
            Host.Fill(level.blue, Host.Blue, false, false, false);
            Engine.Frame();
            Assert.True(Shown(level.finishMenu));
            Assert.Equal(won, level.finishMenu.starsAnim.parameters["Stars"]);
            Assert.Equal(saved, PlayerPrefs.GetInt("Level0_3", 0));
            // As the last of the three levels, it offers no next level and no slowdown bonus.
            Assert.False(level.finishMenu.nextLevelButton.interactable);
            Assert.False(level.finishMenu.slowdownBonusImage.gameObject.activeSelf);

            // Restart must hide the menu, stop the particles and unpause, so the next round starts
            // on a playable level.
            level.finishMenu.RestartButton();
            Assert.False(Shown(level.finishMenu));
            Assert.All(level.particles.GetComponentsInChildren<ParticleSystem>(), ps => Assert.False(ps.isPlaying));
            Assert.False(MonoBehaviourSingleton<LevelManager>.Instance.IsPaused());
        }
    }

    [Fact]
    public void PauseMenuBlursTheCameraAndSilencesBallsUntilResumed()
    {
        var level = Play("Level0_1");
        var bloom = level.cameraController.GetComponent<BloomOptimized>();
        // The threshold is kept to check that pausing changes it and resuming puts back exactly
        // this value.
        float threshold = bloom.threshold;
        level.hud.InGameMenu();
        Assert.True(Shown(level.inGameMenu));
        Assert.False(Shown(level.hud));
        Assert.True(level.cameraController.GetComponent<BlurOptimized>().enabled);
        Assert.NotEqual(threshold, bloom.threshold);
        Host.Drop(level.red, Color.red, false);
        Assert.Empty(level.red.GetComponent<AudioSource>().played);

        level.inGameMenu.ResumeButton();
        Assert.False(Shown(level.inGameMenu));
        Assert.True(Shown(level.hud));
        Assert.False(level.cameraController.GetComponent<BlurOptimized>().enabled);
        Assert.Equal(threshold, bloom.threshold);
    }

    [Fact]
    public void BothMenusLeaveForTheMainMenu()
    {
        var level = Play("Level0_1");
        level.hud.InGameMenu();
        // Leaving from the pause menu must load build index 0, destroy the level's HUD (a
        // destroyed Unity object compares as false) and set time scale back to 1.
        level.inGameMenu.GoToMainMenu();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(level.hud);
        Assert.Equal(1, Time.timeScale);

        level = Play("Level0_1");
        // Plain balls still finish the level, with 1 star, and that star is saved before the
        // finish menu leaves.
        Host.Fill(level.red, Color.red, false, false, false);
        Host.Fill(level.blue, Host.Blue, false, false, false);
        Engine.Frame();
        level.finishMenu.GoToMainMenu();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, PlayerPrefs.GetInt("Level0_1", 0));
    }

    [Fact]
    public void CameraAnimatesItsStartSlowdownAndBlur()
    {
        var level = Play("Level0_1");
        var anim = level.cameraController.GetComponent<Animator>();
        Assert.True(anim.enabled);
        Assert.Equal(false, anim.parameters["CameraStart"]);
        level.cameraController.SlowdownIn();
        Assert.Equal(true, anim.parameters["Slowdown"]);
        level.cameraController.SlowdownOut();
        Assert.Equal(false, anim.parameters["Slowdown"]);

        // The first SwitchBlur plays BloomFlash and turns blur on; the second turns blur off and
        // disables the whole animator.
        level.cameraController.SwitchBlur();
        Assert.Equal(Animator.StringToHash("BloomFlash"), anim.playing);
        Assert.True(level.cameraController.GetComponent<BlurOptimized>().enabled);
        level.cameraController.SwitchBlur();
        Assert.False(level.cameraController.GetComponent<BlurOptimized>().enabled);
        Assert.False(anim.enabled);
    }

    [Fact]
    public void ShockWavePoolReusesFreeWavesAndGrowsOnlyWhenNoneIsFree()
    {
        // Spawn loads its prefab from Resources, so a ShockWave with a Ring child is registered at
        // that path first.
        var prefab = Host.Make("ShockWave");
        Host.Make("Ring", prefab.transform);
        Resources.assets["Prefabs/ShockWave"] = prefab;
        // Spawn(position, size) puts the wave at (x, y, 0) and scales its first child to (size,
        // size, 1). Here (1, 2) and 2 give position (1, 2, 0) and scale (2, 2, 1).
        ShockWavePool.Spawn(new Vector2(1, 2), 2);
        Transform pool = MonoBehaviourSingleton<ShockWavePool>.Instance.transform;
        Assert.Equal(new Vector3(2, 2, 1), pool.GetChild(0).GetChild(0).localScale);
        Assert.Equal(new Vector3(1, 2, 0), pool.GetChild(0).position);

        // With the first wave still active, a second spawn must add a child. After ClearAll
        // deactivates both, the next spawn reuses child 0 and the pool stays at 2.
        ShockWavePool.Spawn(Vector2.zero, 1);
        Assert.Equal(2, pool.childCount);
        ShockWavePool.ClearAll();
        Assert.False(pool.GetChild(0).gameObject.activeSelf || pool.GetChild(1).gameObject.activeSelf);
        ShockWavePool.Spawn(Vector2.zero, 3);
        Assert.Equal(2, pool.childCount);
        Assert.True(pool.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void ABallTouchingADestroyBallIsDestroyed()
    {
        // A red ball dropped on this red wall is destroyed at once, so its game object compares as
        // false.
        var wall = Wall(Color.red, new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1));
        Collider2D ball = Host.Drop(wall, Color.red, false);
        Assert.False(ball.gameObject);
    }
}
