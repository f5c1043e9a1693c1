/*
 * Drives the whole game through scripted input and checks what it does: the title, styles,
 * movement, attacks, enemies, death, stage changes, camera and background. Each test calls
 * Game.Begin to start at the title, then feeds Game.Play a key name, "-" for no key or keys joined
 * by "+", followed by a duration in seconds. Scene objects are then found by name, path or tag and
 * their state is asserted. The helpers above the tests start a stage and find the player, enemies,
 * UI text and aim angles. PlayState is shared by all tests, so tests that change lives rely on the
 * title refilling them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, and PlayState lives on from test to test as it does in the game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Durations in the tests are chosen against the game's timers, so changing a speed, wait or fill
/// time means updating the matching numbers here.
/// </summary>
public class JobTests
{
    // Starts at the title as the game does and picks a style there with one frame of its key.
    static void StartStage1(string key)
    {
        Game.Begin();
        Game.Play(key + " 0.02");
    }

    /// <summary>
    /// Stage 2 is only reached by playing through: the player is placed at the Stage1 goal (x 56),
    /// and then 0.02 s no-key frames run until the level name changes.
    /// </summary>
    static void StartStage2()
    {
        StartStage1("C");
        Player.transform.position = new Vector3(56f, 0.5f, 0f);
        // This loop has no frame limit, so it only ends once the goal loads Stage2.
        while (Application.loadedLevelName != "Stage2")
        {
            Game.Play("- 0.02");
        }
    }

    static GameObject Player
    {
        get { return GameObject.Find("player"); }
    }

    /// <summary>
    /// First throws if no live enemy has this attack_kind, so this must not be called after that
    /// enemy has been destroyed.
    /// </summary>
    static Enemy EnemyOfKind(int kind)
    {
        return GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<Enemy>()).First(e => e.attack_kind == kind);
    }

    static int Count(string tag, string name)
    {
        // Only objects with both this tag and this exact name are counted, so spawned prefabs are
        // matched by their "(Clone)" names.
        return GameObject.FindGameObjectsWithTag(tag).Count(o => o.name == name);
    }

    static string TextOf(string path)
    {
        return GameObject.Find(path).GetComponent<Text>().text;
    }

    /// <summary>
    /// Returns degrees in (-180, 180], measured counterclockwise from +x. For example, a point 1
    /// right and 1 above the center gives Atan2(1, 1) = 0.785 rad, and 0.785 / Deg2Rad = 45.
    /// </summary>
    static float AngleFrom(Transform center, Transform point)
    {
        return Mathf.Atan2(point.position.y - center.position.y, point.position.x - center.position.x) / Mathf.Deg2Rad;
    }

    static bool PlayerDead()
    {
        return Player.GetComponent<Ika_controller>().gameoverFlag;
    }

    [Fact]
    public void TitleKeysPickTheStyleAndStartStage1WithLivesRefilled()
    {
        // Each style key maps to charaKind: C to 0, Z to 1, X to 2. Setting life to 2 first proves
        // that starting a stage refills it to 5.
        foreach ((string key, int kind) in new[] { ("C", 0), ("Z", 1), ("X", 2) })
        {
            Game.Begin();
            PlayState.Instance.life = 2;
            Game.Play(key + " 0.02");
            Assert.Equal("Stage1", Application.loadedLevelName);
            Assert.Equal(kind, PlayState.Instance.charaKind);
            Assert.Equal(5, PlayState.Instance.life);
        }
    }

    [Fact]
    public void PlayStateOutlivesLoadsAndTheTitleKeepsOnlyOne()
    {
        StartStage1("X");
        PlayState kept = PlayState.Instance;
        // Going back to the title would create a second PlayState. The assertions check that only
        // the first survives and that it keeps charaKind 2 from the X start.
        Game.Begin();
        Game.Play("- 0.02");
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), o => o.name == "PlayState");
        Assert.Same(kept, GameObject.Find("PlayState").GetComponent<PlayState>());
        Assert.Equal(2, kept.charaKind);
    }

    [Fact]
    public void Stage1ShowsItsNameAndLivesForASecondAndFourTipsForTenSecondsEach()
    {
        StartStage1("C");
        // At 0.5 s the name and lives texts are up. The first tip sample comes after 1 more second
        // (1.5 s in), once they have cleared. Later samples come every 10 s, so five samples give
        // four different tips and then "".
        Game.Play("- 0.5");
        Assert.Equal("Stage1", TextOf("Canvas2/Text 1"));
        Assert.Equal("残機 5", TextOf("Canvas2/Text 2"));
        string[] tips = new string[5];
        for (int i = 0; i < 5; i++)
        {
            Game.Play(i == 0 ? "- 1" : "- 10");
            tips[i] = TextOf("Canvas2/Text");
        }
        Assert.Equal("", TextOf("Canvas2/Text 1") + TextOf("Canvas2/Text 2"));
        Assert.Equal(5, tips.Distinct().Count());
        Assert.Equal("", tips[4]);
    }

    [Fact]
    public void ArrowsWalkTheRollerAt8AndTheOthersAt6UntilAWall()
    {
        // Half a second of Right covers speed / 2: 4 for the roller and 3 for the X style. The
        // extra second of Left would reach -8 or -6, so stopping at -2.5 shows a wall.
        foreach ((string key, float speed) in new[] { ("C", 8f), ("X", 6f) })
        {
            StartStage1(key);
            Game.Play("- 0.1");
            Game.Play("Right 0.5");
            Assert.Equal(speed / 2f, Player.transform.position.x, 1);
            Assert.Equal(0f, Player.transform.eulerAngles.y, 1);
            Game.Play("Left 0.5");
            Assert.Equal(0f, Player.transform.position.x, 1);
            Assert.Equal(180f, Player.transform.eulerAngles.y, 1);
            Game.Play("Left 1");
            Assert.Equal(-2.5f, Player.transform.position.x, 1);
        }
    }

    [Fact]
    public void ZJumpsFromTheFloorAndLandingArmsItAgain()
    {
        StartStage1("C");
        // The jump's upward speed is 7.3. After 2 s the player is back at the floor height of 0.5,
        // where Z works again.
        Game.Play("Z 0.02");
        Assert.Equal(7.3f, Player.GetComponent<Rigidbody2D>().velocity.y, 1);
        Game.Play("- 2");
        Assert.Equal(0.5f, Player.transform.position.y, 2);
        Game.Play("Z 0.02");
        Assert.Equal(7.3f, Player.GetComponent<Rigidbody2D>().velocity.y, 1);
    }

    [Fact]
    public void ZDoesNothingInMidAir()
    {
        StartStage1("C");
        Game.Play("Z 0.02");
        Game.Play("- 0.3");
        float rising = Player.GetComponent<Rigidbody2D>().velocity.y;
        Game.Play("Z 0.02");
        // If the second Z had jumped, vertical speed would be back at 7.3. It is lower instead,
        // because gravity keeps slowing the climb.
        Assert.True(Player.GetComponent<Rigidbody2D>().velocity.y < rising);
    }

    [Fact]
    public void UpAndDownTurnTheAimLine45DegreesASecondShownForTheChargerOnly()
    {
        StartStage1("Z");
        Transform line = GameObject.Find("player/BulletLine").transform;
        // The aim turns at 45 degrees a second: 1 s of Up gives 45, and 0.5 s of Down then gives
        // 45 - 22.5 = 22.5.
        Game.Play("Up 1");
        Assert.Equal(45f, AngleFrom(Player.transform, line), 0);
        Game.Play("Down 0.5");
        Assert.Equal(22.5f, AngleFrom(Player.transform, line), 0);
        Assert.True(line.GetComponent<SpriteRenderer>().enabled);
        StartStage1("X");
        Game.Play("- 0.02");
        Assert.False(GameObject.Find("player/BulletLine").GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void XRollsAMirroredRollerAheadWhileThePlayerIsMutekiForHalfASecond()
    {
        StartStage1("C");
        // The roller spawns 0.8 ahead of the player with x scale -1, and the player is on the
        // muteki layer. After 0.52 s in all the player is back on layer 0.
        Game.Play("X 0.02");
        Transform roller = GameObject.Find("player/Roller(Clone)").transform;
        Assert.Equal(0.8f, roller.position.x - Player.transform.position.x, 2);
        Assert.Equal(-1f, roller.localScale.x);
        Assert.Equal(LayerMask.NameToLayer("muteki"), Player.layer);
        Game.Play("- 0.5");
        Assert.Equal(0, Player.layer);
    }

    [Fact]
    public void AnEnemyAttackPassesThroughTheRollingPlayer()
    {
        StartStage1("C");
        Game.Play("X 0.02");
        // The attack prefab is tagged Attack by hand so that it counts as an enemy attack. It is
        // placed right on the player, who is still muteki from X.
        Object.Instantiate(EnemyOfKind(0).attackShooterPrefab, Player.transform.position, Quaternion.identity).tag = "Attack";
        Game.Play("- 0.1");
        Assert.False(PlayerDead());
    }

    [Fact]
    public void HoldingXFillsTheGaugeAndAReleaseAfterHalfASecondFiresALaser()
    {
        StartStage1("Z");
        Transform gage = GameObject.Find("player/Gage").transform;
        // 0.26 s of holding fills about half the gauge, so a full fill takes about 0.5 s. At 0.56
        // s in all it stays capped at 1, and releasing fires a laser from the aim line's x.
        Game.Play("X 0.26");
        Assert.Equal(0.5f, gage.localScale.x, 1);
        Game.Play("X 0.3");
        Assert.Equal(1f, gage.localScale.x);
        Game.Play("- 0.02");
        Vector3 from = GameObject.Find("player/BulletLine").transform.position;
        Assert.Equal(from.x, GameObject.Find("player/Laser(Clone)").transform.position.x, 2);
    }

    [Fact]
    public void ReleasingTheChargerEarlyFiresNothingAndStartsOver()
    {
        StartStage1("Z");
        // Each hold is 0.3 s, under the 0.5 s needed to fill, and the second hold starts from
        // empty. So neither release fires.
        Game.Play("X 0.3");
        Game.Play("- 0.02");
        Game.Play("X 0.3");
        Game.Play("- 0.02");
        Assert.Null(GameObject.Find("player/Laser(Clone)"));
    }

    [Fact]
    public void HoldingXShootsEveryFifthOfASecondTowardTheAimLine()
    {
        StartStage1("X");
        // One second of holding gives five shots, one every 0.2 s. With the aim line level and
        // facing right, each moves at x speed 10.
        Game.Play("X 1");
        GameObject[] shots = GameObject.FindGameObjectsWithTag("PlayerAttack");
        Assert.Equal(5, shots.Length);
        Assert.All(shots, s => Assert.Equal(10f, s.GetComponent<Rigidbody2D>().velocity.x, 2));
    }

    [Fact]
    public void ARollerDestroysTheEnemyItTouchesWithAnEffect()
    {
        StartStage1("C");
        // Holding Right and X for 1.6 s brings a roller into the first enemy. Three enemies become
        // two, an Effect appears and the player lives.
        Game.Play("Right+X 1.6");
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Effect"));
        Assert.False(PlayerDead());
    }

    [Fact]
    public void Stage1EnemiesStandAlternateAndWalkOnceThePlayerNears()
    {
        StartStage1("C");
        Game.Play("- 1");
        // Kind 1 stands at 32. Kind 2 is at 35 after 1 s and 40 after 2 s. Kind 0 stays at 16
        // until the player walks right for a second, then moves left past 15.
        Assert.Equal(32f, EnemyOfKind(1).transform.position.x);
        Assert.Equal(35f, EnemyOfKind(2).transform.position.x, 0);
        Assert.Equal(16f, EnemyOfKind(0).transform.position.x);
        Game.Play("- 1");
        Assert.Equal(40f, EnemyOfKind(2).transform.position.x, 0);
        Game.Play("Right 1");
        Assert.True(EnemyOfKind(0).transform.position.x < 15f);
    }

    [Fact]
    public void Stage2EnemiesWalkLeftAndJumpInEveryThirdSecond()
    {
        StartStage2();
        Game.Play("- 0.5");
        // Kind 0 is at 17.5 after 0.5 s. Kind 1 is in the air then, back at 0.5 after 2.5 s and in
        // the air again at 3.5 s.
        Assert.Equal(17.5f, EnemyOfKind(0).transform.position.x, 0);
        Assert.True(EnemyOfKind(1).transform.position.y > 1.5f);
        Game.Play("- 2");
        Assert.Equal(0.5f, EnemyOfKind(1).transform.position.y, 1);
        Game.Play("- 1");
        Assert.True(EnemyOfKind(1).transform.position.y > 1.5f);
    }

    [Fact]
    public void EnemiesAttackInTheirStylesWithAttackTagsAndAimAtThePlayer()
    {
        StartStage1("C");
        Game.Play("- 0.02");
        Enemy charger = EnemyOfKind(1);
        charger.bulletLine.transform.RotateAround(charger.transform.position, new Vector3(0f, 0f, 1f), -60f);
        Game.Play("- 0.3");
        // After 0.32 s the roller and shooter enemies have each spawned one tagged attack. The
        // charger's laser only appears by 0.72 s.
        Assert.Equal(1, Count("Attack", "Roller(Clone)"));
        Assert.Equal(1, Count("Attack", "Shot(Clone)"));
        Game.Play("- 0.4");
        Assert.Equal(1, Count("Attack", "Laser(Clone)"));
        // From 120 degrees toward the player at 180, 30 degrees a second for about 0.7 s.
        Assert.InRange(AngleFrom(charger.transform, charger.bulletLine.transform), 139f, 142f);
    }

    [Fact]
    public void AnEnemyWaitsAttackWaitBetweenAttacks()
    {
        StartStage1("C");
        Game.Play("- 1.5");
        // Two shots in 1.5 s means the shooter fires, waits out attackWait, and fires once more.
        Assert.Equal(2, Count("Attack", "Shot(Clone)"));
    }

    [Fact]
    public void TouchingAnEnemyKillsThePlayerThenTheStageReloadsWithALifeLess()
    {
        StartStage1("C");
        Game.Play("Right 1");
        // The player is dead and hidden by 2.5 s. The panel alpha then rises 0.3 over the next
        // second. After 3 s more, the stage reloads with life 4 and the player back at x 0, and
        // the lives text updates a frame later.
        Game.Play("- 1.5");
        Assert.True(PlayerDead());
        Assert.False(Player.GetComponent<SpriteRenderer>().enabled);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Effect"));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
        Image panel = GameObject.Find("Canvas/Panel").GetComponent<Image>();
        float alpha = panel.color.a;
        Game.Play("- 1");
        Assert.Equal(alpha + 0.3f, panel.color.a, 2);
        Game.Play("- 3");
        Assert.Equal(4, PlayState.Instance.life);
        Assert.Equal(0f, Player.transform.position.x);
        Game.Play("- 0.02");
        Assert.Equal("残機 4", TextOf("Canvas2/Text 2"));
    }

    [Fact]
    public void AnEnemyAttackAndTheKillZoneKillThePlayerToo()
    {
        StartStage1("C");
        Object.Instantiate(EnemyOfKind(0).attackShooterPrefab, Player.transform.position, Quaternion.identity).tag = "Attack";
        Game.Play("- 0.02");
        Assert.True(PlayerDead());
        StartStage1("C");
        // x 23.5 is over the kill zone. After falling for a second, the player is dead.
        Player.transform.position = new Vector3(23.5f, 0.5f, 0f);
        Game.Play("- 1");
        Assert.True(PlayerDead());
    }

    [Fact]
    public void LosingTheLastLifeGoesToTheTitleWithFiveLives()
    {
        StartStage1("C");
        // With life 0, dying leads to the title within 6.5 s instead of a reload. The title
        // refills life to 5.
        PlayState.Instance.life = 0;
        Game.Play("Right 1");
        Game.Play("- 5.5");
        Assert.Equal("TitleScene", Application.loadedLevelName);
        Assert.Equal(5, PlayState.Instance.life);
    }

    [Fact]
    public void APlayerOrEnemyFallingOntoGameoverReloadsTheStageWithNoLifeLost()
    {
        StartStage1("C");
        // x 46.5 drops onto the gameover object. The stage reloads within 1.2 s, with the player
        // back at 0 and still 5 lives. An enemy dropped there reloads it too, which puts kind 1
        // back at 32.
        Player.transform.position = new Vector3(46.5f, 0.5f, 0f);
        Game.Play("- 1.2");
        Assert.Equal(0f, Player.transform.position.x);
        Assert.Equal(5, PlayState.Instance.life);
        EnemyOfKind(1).transform.position = new Vector3(46.5f, 0.5f, 0f);
        Game.Play("- 1.2");
        Assert.Equal(32f, EnemyOfKind(1).transform.position.x);
    }

    [Fact]
    public void TouchingTheGoalShowsGameClearAndLoadsStage2TwoSecondsLater()
    {
        StartStage1("C");
        Player.transform.position = new Vector3(56f, 0.5f, 0f);
        // The clear canvas shows at once. The level is still Stage1 at 1.92 s and Stage2 at 2.02
        // s, so the switch happens at 2 s.
        Game.Play("- 0.02");
        Assert.True(GameObject.Find("Canvas").GetComponent<Canvas>().enabled);
        Assert.Equal("Game Clear!!", TextOf("Canvas/Text"));
        Game.Play("- 1.9");
        Assert.Equal("Stage1", Application.loadedLevelName);
        Game.Play("- 0.1");
        Assert.Equal("Stage2", Application.loadedLevelName);
    }

    [Fact]
    public void Stage2sGoalLeadsToTheTitle()
    {
        StartStage2();
        Player.transform.position = new Vector3(56f, 0.5f, 0f);
        Game.Play("- 2.1");
        Assert.Equal("TitleScene", Application.loadedLevelName);
    }

    [Fact]
    public void DustDestroysAnAttackThatEntersIt()
    {
        StartStage1("C");
        // (5, 1) lies inside the dust, so the attack is gone after one frame.
        GameObject attack = Object.Instantiate(EnemyOfKind(2).attackShooterPrefab, new Vector3(5f, 1f, 0f), Quaternion.identity);
        attack.tag = "Attack";
        Game.Play("- 0.02");
        Assert.DoesNotContain(attack, GameObject.FindGameObjectsWithTag("Attack"));
    }

    [Fact]
    public void DustLetsThePlayersShotPass()
    {
        StartStage1("X");
        Game.Play("X 0.02");
        Game.Play("- 0.8");
        // Fired from near x 0 at speed 10, the shot passes x 6 within 0.82 s, so the dust did not
        // stop it.
        Assert.True(GameObject.Find("Shot(Clone)").transform.position.x > 6f);
    }

    [Fact]
    public void TheCameraFollowsThePlayerButHoldsAboveMinusThree()
    {
        StartStage1("C");
        Transform camera = GameObject.Find("Main Camera").transform;
        Game.Play("Right 1");
        // The camera takes the player's x but keeps y at 1.5. Even when the player falls below -10
        // from the kill zone, the camera y stays above -3.
        Assert.Equal(Player.transform.position.x, camera.position.x);
        Assert.Equal(1.5f, camera.position.y, 2);
        Player.transform.position = new Vector3(23.5f, 0.5f, 0f);
        Game.Play("- 2");
        Assert.True(Player.transform.position.y < -10f);
        Assert.True(camera.position.y > -3f);
    }

    [Fact]
    public void AHundredBackgroundTilesLieEdgeToEdgeFromMinusFive()
    {
        StartStage1("C");
        Game.Play("- 0.02");
        float[] xs = GameObject.FindGameObjectsWithTag("Untagged").Where(o => o.name == "BackGround(Clone)").Select(o => o.transform.position.x).ToArray();
        // Tiles are 4 apart starting at -5, so the last one (i = 99) is at -5 + 396 = 391. The
        // order found must match the spawn order.
        Assert.Equal(Enumerable.Range(0, 100).Select(i => -5f + 4f * i), xs);
    }

    [Fact]
    public void AClipsEndEventDestroysItsObject()
    {
        StartStage1("C");
        Game.Play("X 0.02");
        Assert.NotNull(GameObject.Find("player/Roller(Clone)"));
        // The roller is gone 0.62 s after X, once its clip's end event has destroyed it.
        Game.Play("- 0.6");
        Assert.Null(GameObject.Find("player/Roller(Clone)"));
    }
}
