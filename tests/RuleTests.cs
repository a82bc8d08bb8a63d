/*
 * Checks game rules inside a shared test scene. Each test starts a round, spawns enemies through
 * base-class helpers, moves time forward by stepping frames or waiting seconds, and then asserts
 * on the state of the manager, the characters and the arrows. The fields gm, player and scene come
 * from the base class. Every test except the ballistic one calls Play first; that one calls Start.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches the features rest on.
/// </summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Each row gives a score, the enemy count the manager must reach at that score, and the
    /// timeAIShot every Character enemy must carry. For example, score 6 expects two enemies with a
    /// shot time of 1.5.
    /// </summary>
    [Theory]
    [InlineData(0, 1, 2f)]
    [InlineData(6, 2, 1.5f)]
    [InlineData(21, 3, 1f)]
    [InlineData(31, 4, 1f)]
    public void ScoreBandsSetTheEnemyCapAndTheArchersShotTime(int score, int cap, float timeShoot)
    {
        Play();
        player.isImortal = true;
        gm.AddScore(score);
        // Waits in half-second steps, at most 40 times (20 seconds), and stops as soon as the
        // count reaches the cap, so a slow spawn does not fail the test.
        for (int i = 0; i < 40 && gm.lstEnemy.Count < cap; i++) scene.Wait(0.5f);
        Assert.Equal(cap, gm.lstEnemy.Count);
        // The type check skips enemies that are not Character, because bowControl is read through
        // that type.
        foreach (CharacterBase enemy in gm.lstEnemy)
            if (enemy is Character) Assert.Equal(timeShoot, ((Character)enemy).bowControl.timeAIShot);
        scene.Wait(3);
        // After three more seconds the count must lie between one and the cap.
        Assert.InRange(gm.lstEnemy.Count, 1, cap);
    }

    [Fact]
    public void ParableVelocityPeaksAtAHigherTargetFiresFlatAtALowerOneAndArcsAtFortyFiveOtherwise()
    {
        Start();
        BowControl bow = player.bowControl;
        float g = Physics2D.gravity.magnitude;
        Vector2 up = bow.GetParableInitialVelocity(Vector3.zero, new Vector3(4, 3, 0));
        // For the higher target (4, 3), the peak height vy²/(2g) must equal 3 and the run to the
        // peak, vx·vy/g, must equal 4, so the arc tops out on the target.
        Assert.Equal(3, up.y * up.y / (2 * g), 3);
        Assert.Equal(4, up.x * up.y / g, 3);

        Vector2 down = bow.GetParableInitialVelocity(Vector3.zero, new Vector3(4, -3, 0));
        // For the lower target, vy is zero. The fall of 3 takes sqrt(2·3/g) seconds, and vx
        // multiplied by that time must be 4.
        Assert.Equal(0, down.y);
        Assert.Equal(4, down.x * Mathf.Sqrt(2 * 3 / g), 3);

        Vector2 level = bow.GetParableInitialVelocity(Vector3.zero, new Vector3(8, 0.5f, 0));
        // For a target only 0.5 above at distance 8, both components equal sqrt(4g), a 45-degree
        // launch; with g = 9.81 this is about 6.26. A mirrored target flips only the sign of x.
        Assert.Equal(Mathf.Sqrt(2 * g * 2), level.x, 3);
        Assert.Equal(level.x, level.y, 3);
        Assert.Equal(-level.x, bow.GetParableInitialVelocity(Vector3.zero, new Vector3(-8, 0.5f, 0)).x, 3);
    }

    [Fact]
    public void ArcherMissesAtFirstAndAimsEveryShotOnceItsChanceHasRisen()
    {
        Play();
        player.isImortal = true;
        Character archer = Archer(2, 0);
        archer.SetHardMode(0, 0.2f);
        var aimed = new List<bool>();
        bool wasReleased = false;
        // Runs for at most 2400 frames and stops after 25 releases.
        for (int frame = 0; frame < 60 * 40 && aimed.Count < 25; frame++)
        {
            scene.Step();
            ArrowControl arrow = archer.bowControl.arrow.GetComponent<ArrowControl>();
            // Records each shot on the first frame isReleaseBow turns true. A shot counts as aimed
            // when its launch speed differs from 5 by more than 0.5.
            if (arrow.isReleaseBow && !wasReleased) aimed.Add(Mathf.Abs(arrow.rig.velocity.magnitude - 5) > 0.5f);
            wasReleased = arrow.isReleaseBow;
        }
        Assert.Equal(25, aimed.Count);
        Assert.Contains(false, aimed.GetRange(0, 2));
        Assert.DoesNotContain(false, aimed.GetRange(22, 3));
    }

    [Fact]
    public void AnEnemysRightArmTurnsHalfATurnFromThePlayersForTheSameHand()
    {
        Play();
        Character archer = Archer(2, 0);
        Vector3 hand = new Vector3(1, 2, 0);
        player.RotationRightHand(Quaternion.identity, hand);
        archer.RotationRightHand(Quaternion.identity, hand);
        // The enemy's arm angle must equal the player's plus 180, modulo 360; for example, 30 on
        // the player gives 210 on the enemy.
        Assert.Equal((player.rightArm.transform.eulerAngles.z + 180) % 360, archer.rightArm.transform.eulerAngles.z, 1);
    }

    [Fact]
    public void FireAndPoisonKillAfterTwoSecondsExplosionAtOnceAndFreezeHoldsATankerFiveSeconds()
    {
        Play();
        player.isImortal = true;
        foreach (TYPE_ARROW type in new[] { TYPE_ARROW.Fire, TYPE_ARROW.Posion })
        {
            Character archer = Archer(type == TYPE_ARROW.Fire ? 1 : 3, 1);
            Shoot(archer.transform.position, CHAR_TYPE.PLAYER, type);
            // Fire and poison must not kill by 1.8 seconds but must kill by 2.1 seconds.
            scene.Wait(1.8f);
            Assert.NotEqual(CHAR_STATE.DEAD, archer.state);
            scene.Wait(0.3f);
            Assert.Equal(CHAR_STATE.DEAD, archer.state);
            Assert.True((type == TYPE_ARROW.Fire ? archer.effectFire : archer.effectPosion).activeSelf);
        }
        Character blown = Archer(5, 1);
        Shoot(blown.transform.position, CHAR_TYPE.PLAYER, TYPE_ARROW.Explosion);
        // No wait comes between these lines, so an explosion arrow must kill as soon as it hits.
        Assert.Equal(CHAR_STATE.DEAD, blown.state);
        Assert.True(blown.effectExplosion.activeSelf);

        CharRun tanker = Tanker();
        Shoot(tanker.transform.position, CHAR_TYPE.PLAYER, TYPE_ARROW.Freeze);
        Assert.Equal(CHAR_STATE.FREEZE, tanker.state);
        float x = tanker.transform.position.x;
        // While frozen, the tanker stays in place and plays the freeze animation for 4.8 seconds.
        // By 5.3 seconds it is idle again and has moved more than 0.2 to the left.
        scene.Wait(4.8f);
        Assert.Equal(x, tanker.transform.position.x, 2);
        Assert.Equal(GameConfig.TextAnimFreeze, tanker.animator.stateName);
        scene.Wait(0.5f);
        Assert.Equal(CHAR_STATE.IDLE, tanker.state);
        Assert.True(tanker.transform.position.x < x - 0.2f);
    }

    [Fact]
    public void AnArrowTheBowDropsStaysWithTheArcherItHitUntilTheArcherHasFallen()
    {
        Play();
        ArrowControl dropped = DragShoot().GetComponent<ArrowControl>();
        // Puts the archer where the dropped arrow will be 0.1 seconds later, so that the arrow
        // hits it.
        Vector3 ahead = dropped.transform.position + (Vector3)dropped.rig.velocity * 0.1f;
        Character archer = Archer(ahead.x, ahead.y);
        scene.Step(10);
        Assert.True(dropped.isCollision);
        player.Dead();
        scene.Wait(3);
        gm.Rivive();
        player.isImortal = true;
        Vector3 held = Drag();
        ArrowControl drawn = player.bowControl.arrow.GetComponent<ArrowControl>();
        archer.Dead();
        // Steps up to 600 frames until the fallen archer deactivates. The arrow drawn by the
        // player must stay active, while the dropped arrow that stuck in the archer must be gone.
        for (int i = 0; i < 600 && archer.gameObject.activeSelf; i++) scene.Step();
        Assert.False(archer.gameObject.activeSelf);
        Assert.True(drawn.gameObject.activeSelf);
        scene.Mouse(held, false);
        Assert.True(drawn.isReleaseBow);
        Assert.False(dropped.gameObject.activeSelf);
    }

    [Fact]
    public void SecondFreezeArrowShattersAFrozenArcher()
    {
        Play();
        Character archer = Archer(3, 1);
        Shoot(archer.transform.position, CHAR_TYPE.PLAYER, TYPE_ARROW.Freeze);
        Assert.Equal(CHAR_STATE.FREEZE, archer.state);
        // Freezing swaps the head sprite to the first entry of arraySpriteChar.
        Assert.Same(archer.arraySpriteChar[0], archer.head.GetComponent<SpriteRenderer>().sprite);
        Shoot(archer.transform.position, CHAR_TYPE.PLAYER, TYPE_ARROW.Freeze);
        Assert.Equal(CHAR_STATE.DEAD, archer.state);
        // A second freeze arrow kills without the explosion effect and scores one point.
        Assert.False(archer.effectExplosion.activeSelf);
        Assert.Equal(1, gm.score);
    }

    [Fact]
    public void ARepeatDeathScoresNothing()
    {
        Play();
        var enemies = new CharacterBase[] { Archer(3, 1), Tanker(), Mage() };
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i].Dead();
            enemies[i].Dead();
            // A second Dead call on the same enemy must not add to the score, so the score rises
            // by exactly one per enemy.
            Assert.Equal(i + 1, gm.score);
        }
    }

    [Fact]
    public void EveryUsedMagicPositionIsFreeAgainAfterEachRound()
    {
        Play();
        for (int round = 0; round < 3; round++)
        {
            Mage();
            Mage();
            Mage();
            gm.GameOver();
            Assert.True(scene.Click("Home"));
            // After a game over and a return Home, no magic position may stay marked as used, and
            // all five positions must be free again for the next round.
            Assert.Empty(gm.arrPosMagicUse);
            Assert.Equal(5, gm.arrayPositionMagic.Count);
            Assert.True(scene.Click("Play"));
        }
    }
}
