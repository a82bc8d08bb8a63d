/*
 * Each fact drives the game as a player would, through the GameTest helpers: fresh or later
 * starts, button clicks by name, mouse drags, shots and simulated seconds. It then checks
 * GameManager, UIManager, PlayerPrefs, the pools and the recorded analytics events. Start wipes
 * saved settings, clears the analytics log and seeds the random generator with 3, so timings and
 * random values repeat between runs. Tests that need saved values write them after Start and call
 * Restart, so the next loaded scene begins with them. Parallel runs are turned off for the
 * assembly, since the tests share static state such as PlayerPrefs and the pools.
 */
using System.Linq;
using Firebase.Analytics;
using PathologicalGames;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a feature, driven as a player drives the game.
/// </summary>
public class GameplayTests : GameTest
{
    [Fact]
    public void FirstStartGrantsDefaultsAndOpensTutorialLaterStartOpensMenu()
    {
        // Only one load follows the wipe, so this checks what a fresh install gets; the 5 written
        // to both arrow slots is the value later tests read back as an empty slot of type Null.
        Start(firstRun: true);
        Assert.Equal(1, PlayerPrefs.GetInt(BowType.Bow1.ToString()));
        Assert.Equal(1, PlayerPrefs.GetInt(SkinType.Char1.ToString()));
        Assert.Equal(5, PlayerPrefs.GetInt(GameConfig.ArrowSelect1));
        Assert.Equal(5, PlayerPrefs.GetInt(GameConfig.ArrowSelect2));
        Assert.Equal(GAME_STATE.TUTORIAL, gm.gameState);
        Assert.True(ui.panelTutorial.activeSelf);
        Assert.False(ui.panelMenu.activeSelf);

        // A second load sees the settings the first one saved, so it skips the tutorial and waits
        // on the menu.
        Restart();
        Assert.Equal(GAME_STATE.IDLE, gm.gameState);
        Assert.True(ui.panelMenu.activeSelf);
        Assert.False(ui.panelTutorial.activeSelf);
    }

    [Fact]
    public void TutorialHintShootsFromThePlayersBowAndItsButtonStartsTheRound()
    {
        Start(firstRun: true);
        // After 1.2 seconds the tutorial hint has released an arrow from the player's own bow,
        // moving up and right.
        scene.Wait(1.2f);
        ArrowControl hint = player.bowControl.arrow.GetComponent<ArrowControl>();
        Assert.True(hint.isReleaseBow);
        Assert.True(hint.rig.velocity.x > 0 && hint.rig.velocity.y > 0);

        // A press on the player hides the tutorial object, but the round starts from the
        // TutorialPlay button.
        scene.Mouse(scene.ToScreen(player.transform.position), true);
        Assert.False(gm.tutorial.gameObject.activeSelf);
        Assert.True(scene.Click("TutorialPlay"));
        Assert.Equal(GAME_STATE.PLAYING, gm.gameState);
        Assert.False(ui.panelTutorial.activeSelf);
        Assert.True(ui.panelInGame.gameObject.activeSelf);
    }

    [Fact]
    public void PlayStartsARound()
    {
        Play();
        Assert.Equal(GAME_STATE.PLAYING, gm.gameState);
        Assert.False(ui.panelMenu.activeSelf);
        Assert.True(ui.panelInGame.gameObject.activeSelf);
        Assert.Equal("0", ui.panelInGame.txtScore.text);
        Assert.Equal(SoundType.bg.ToString(), SoundManager.Instance.musicSource.clip.name);
        Assert.True(SoundManager.Instance.musicSource.isPlaying);
        Assert.Contains("Play mode=Single", FirebaseAnalytics.Events);
    }

    [Fact]
    public void DragPullsTheStringAndReleaseShootsTheArrow()
    {
        Play();
        LineRenderer line = player.bowControl.bowStringLinerenderer;
        // The Drag helper spelled out to check the string while held: press half a unit up-right
        // of the player, move 120 pixels down-left over three frames, and hold for one more.
        Vector3 press = scene.ToScreen(player.transform.position + new Vector3(0.5f, 0.5f, 0));
        scene.Mouse(press, true);
        scene.Mouse(press - new Vector3(60, 60, 0), true);
        scene.Mouse(press - new Vector3(120, 120, 0), true);
        scene.Mouse(press - new Vector3(120, 120, 0), true);
        Assert.True(line.GetPosition(1).x < -0.8f);
        ArrowControl arrow = player.bowControl.arrow.GetComponent<ArrowControl>();
        Assert.False(arrow.isReleaseBow);

        // Release fires the arrow and snaps the string back to -0.44 to three decimals; a
        // down-left pull sends the arrow up-right, so ten frames on it is over a unit further
        // right and higher.
        scene.Mouse(press - new Vector3(120, 120, 0), false);
        Assert.True(arrow.isReleaseBow);
        Assert.Equal(-0.44f, line.GetPosition(1).x, 3);
        Vector3 from = arrow.transform.position;
        scene.Step(10);
        Assert.True(arrow.transform.position.x > from.x + 1 && arrow.transform.position.y > from.y);
    }

    [Fact]
    public void EnemiesSpawnUpToTheCapAndTheCapRisesWithScore()
    {
        Play();
        // Immortality keeps the round going through twelve seconds of spawning.
        player.isImortal = true;
        scene.Wait(6);
        // IsType matches the exact type, so a subclass of Character as the first enemy would fail
        // here.
        Assert.IsType<Character>(Assert.Single(gm.lstEnemy));
        scene.Wait(6);
        Assert.Single(gm.lstEnemy);

        // At score 6 the cap rises from one enemy to two.
        gm.AddScore(6);
        scene.Wait(6);
        Assert.Equal(2, gm.lstEnemy.Count);
    }

    [Fact]
    public void EnemyArcherAimsAtThePlayerAndHitsHim()
    {
        Play();
        Character archer = Archer(2, 0);
        archer.SetHardMode(100, 0.5f);
        scene.Wait(3);
        Assert.True(player.GetNumBeHit() > 0 || player.state == CHAR_STATE.DEAD);
    }

    [Fact]
    public void HeadShotKillsAtOnceForTwoAndTwoBodyShotsKillForOne()
    {
        Play();
        Character first = Archer(3, 1);
        // Shoot starts a player arrow one unit left of the target, flying right at 15 units a
        // second, and runs 8 frames before returning.
        Shoot(first.head.transform.position);
        Assert.Equal(CHAR_STATE.DEAD, first.state);
        Assert.Equal(2, gm.score);
        Assert.Equal(2, gm.coin);
        Assert.Contains("Headshot +2", FloatingTexts());
        Assert.DoesNotContain(first, gm.lstEnemy);

        Character second = Archer(5, 0);
        // One body hit leaves the archer standing; the second kills it for 1 point, so the score
        // becomes 2 + 1 = 3.
        Shoot(second.transform.position);
        Assert.Equal(CHAR_STATE.IDLE, second.state);
        Shoot(second.transform.position);
        Assert.Equal(CHAR_STATE.DEAD, second.state);
        Assert.Equal(3, gm.score);
        Assert.Contains("+1", FloatingTexts());
        Assert.Equal("3", ui.panelInGame.txtScore.text);
    }

    [Fact]
    public void SpecialArrowButtonCountsDownThenFallsBackToDefault()
    {
        Start();
        PlayerPrefs.SetInt(TYPE_ARROW.Fire.ToString(), 2);
        PlayerPrefs.SetInt(GameConfig.ArrowSelect1, (int)TYPE_ARROW.Fire);
        // The new scene reads the values written after Start. Button 0 is the default arrow, so
        // ArrowSelect1 drives button index 1, which is clicked by the name Arrow2.
        Restart();
        scene.Click("Play");
        ArrowSelect fire = ui.panelInGame.arrArrowButton[1];
        Assert.Equal("2", fire.txtCount.text);
        Assert.Equal(TYPE_ARROW.Null, ui.panelInGame.arrArrowButton[2].type);

        Assert.True(scene.Click("Arrow2"));
        Assert.True(fire.isSelected && fire.imgSelect.activeSelf);
        // GetType here is ArrowControl's own member returning a TYPE_ARROW. Each Fire shot lowers
        // the count, 2 to 1 to 0, and the count is saved.
        Assert.Equal(TYPE_ARROW.Fire, DragShoot().GetComponent<ArrowControl>().GetType());
        Assert.Equal("1", fire.txtCount.text);
        DragShoot();
        Assert.Equal("0", fire.txtCount.text);
        Assert.Equal(0, PlayerPrefs.GetInt(TYPE_ARROW.Fire.ToString()));
        // A shot made at count 0 deselects Fire and selects the default button, so the next shot
        // is a Default arrow.
        DragShoot();
        Assert.False(fire.isSelected);
        Assert.True(ui.panelInGame.arrArrowButton[0].imgSelect.activeSelf);
        Assert.Equal(TYPE_ARROW.Default, DragShoot().GetComponent<ArrowControl>().GetType());
    }

    [Fact]
    public void TankerRunsInWithItsLandAndKillsThePlayerAtTwoUnits()
    {
        Play();
        CharRun tanker = Tanker();
        // The tanker starts at the screen's right edge, 0.3 below the player. After one second it
        // and its land are TankerSpeed further left, checked to one decimal.
        float start = tanker.transform.position.x, landStart = tanker.land.transform.position.x;
        scene.Wait(1);
        Assert.Equal(start - GameScene.TankerSpeed, tanker.transform.position.x, 1);
        Assert.Equal(landStart - GameScene.TankerSpeed, tanker.land.transform.position.x, 1);

        scene.Wait(7);
        Assert.Equal(CHAR_STATE.DEAD, player.state);
        Assert.Equal(GameConfig.TextAnimAttack, tanker.animator.stateName);
        Assert.True(tanker.transform.position.x - player.transform.position.x <= 2.1f);
    }

    [Fact]
    public void MageTakesAFreePositionThrowsAKillingBallAndFreesItOnDeath()
    {
        Play();
        MagicControl mage = Mage();
        Assert.Equal(gm.arrPosMagicUse[0].transform.position, mage.transform.position);
        Assert.True(mage.land.gameObject.activeSelf);
        // Just past timeAIShoot seconds the mage is attacking, and four seconds later its ball has
        // killed the player.
        scene.Wait(GameConfig.timeAIShoot + 0.1f);
        Assert.Equal(GameConfig.TextAttack, mage.animator.stateName);
        scene.Wait(4);
        Assert.Equal(CHAR_STATE.DEAD, player.state);

        Shoot(mage.head.transform.position);
        Assert.Equal(CHAR_STATE.DEAD, mage.state);
        Assert.Equal(2, gm.score);
        // The kill returns the position to the free list, so it holds 5 again.
        Assert.Empty(gm.arrPosMagicUse);
        Assert.Equal(5, gm.arrayPositionMagic.Count);
        Assert.DoesNotContain(mage, gm.lstEnemy);
    }

    [Fact]
    public void AppleHealsArmourStopsArrowsAndThePlayerWearsHisSavedArmour()
    {
        Play();
        Shoot(player.transform.position, CHAR_TYPE.ENEMY);
        Assert.Equal(1, player.GetNumBeHit());
        Character archer = Archer(3, 1);
        archer.AddItem(ItemType.Apple);
        Item apple = archer.lstItem[0];
        // Hitting the apple an archer carries takes the player's one hit off and hides the apple.
        Shoot(apple.transform.position);
        Assert.Equal(0, player.GetNumBeHit());
        Assert.False(apple.gameObject.activeSelf);

        archer.AddItem(ItemType.ArmorHead1);
        // An arrow aimed 0.18 above the archer's head armour collides, and the archer stays IDLE.
        ArrowControl stopped = Shoot(archer.lstItem[1].transform.position + new Vector3(0, 0.18f, 0));
        Assert.True(stopped.isCollision);
        Assert.Equal(CHAR_STATE.IDLE, archer.state);

        PlayerPrefs.SetInt(GameConfig.TextArmorUse, (int)ItemType.ArmorHead3);
        // Armour saved as in use is worn by the player in the next round and stops an enemy arrow.
        Restart();
        scene.Click("Play");
        Item armour = Assert.Single(player.lstItem);
        Assert.Equal(ItemType.ArmorHead3, armour.type);
        Assert.True(Shoot(armour.transform.position + new Vector3(0, 0.15f, 0), CHAR_TYPE.ENEMY).isCollision);
        Assert.Equal(0, player.GetNumBeHit());
    }

    [Fact]
    public void DeathOffersOneReviveThenGameOverSavesAndReportsTheScore()
    {
        Play();
        // The count is read first, so the last check sees exactly one more interstitial from this
        // game over.
        int ads = Plugin.AdmobController.instance.interstitialCount;
        gm.AddScore(3);
        Shoot(player.transform.position, CHAR_TYPE.ENEMY);
        Shoot(player.transform.position, CHAR_TYPE.ENEMY);
        Assert.Equal(CHAR_STATE.DEAD, player.state);
        // A dead player has no arrow on the bow, so the drag shoots nothing.
        Assert.Null(DragShoot());
        scene.Wait(2);
        Assert.True(ui.panelRevive.activeSelf);
        Assert.Equal(GAME_STATE.PAUSE, gm.gameState);

        Assert.True(scene.Click("Revive"));
        Assert.Equal(GAME_STATE.PLAYING, gm.gameState);
        Assert.True(player.gameObject.activeSelf);
        Assert.Equal(new Vector3(-7, -2, 0), player.transform.position);
        Shoot(player.transform.position, CHAR_TYPE.ENEMY);
        Shoot(player.transform.position, CHAR_TYPE.ENEMY);
        // A second death in the same round skips the revive panel and ends the game: LOSE, the
        // result texts, a best score of 3, the reported score and the analytics event.
        scene.Wait(2);
        Assert.False(ui.panelRevive.activeSelf);
        Assert.Equal(GAME_STATE.LOSE, gm.gameState);
        Assert.True(ui.panelResult.activeSelf);
        Assert.Equal("Score : 3", ui.txtScore.text);
        Assert.Equal("Best : 3", ui.txtBestScore.text);
        Assert.Equal(3, Profile.Instance.GetBestScore());
        Assert.Equal(3, Plugin.GameServiceController.instance.reportedScores.Last());
        Assert.Contains("GameOver score=3", FirebaseAnalytics.Events);
        Assert.Equal(ads + 1, Plugin.AdmobController.instance.interstitialCount);
        Assert.False(ui.panelRateUs.activeSelf);

        Assert.True(scene.Click("Home"));
        Assert.True(ui.panelMenu.activeSelf);
        // Rate-us is closed after the first game over but open after two more GameOver calls.
        gm.GameOver();
        gm.GameOver();
        Assert.True(ui.panelRateUs.activeSelf);
    }

    [Fact]
    public void ShopBuysEquipsDescribesRefusesAndEmptiesArrowSlots()
    {
        Start();
        PlayerPrefs.SetInt(GameConfig.TextCoin, 100);
        PlayerPrefs.SetInt(GameConfig.ArrowSelect1, (int)TYPE_ARROW.Fire);
        Restart();
        Assert.True(scene.Click("Shop"));
        PanelShop shop = ui.panelShop;
        Assert.Equal("100", shop.txtCoin.text);
        Assert.Equal(TYPE_ARROW.Fire, shop.btnArrowSelect2.type);
        Assert.Equal(TYPE_ARROW.Null, shop.btnArrowSelect3.type);

        ArmorElement armour = shop.panelArmor.arrArmor[0];
        // With 100 coins the first Armor1 click buys it and leaves 80, so it costs 20; the second
        // click equips it.
        scene.Click("Armor1");
        Assert.Equal(1, PlayerPrefs.GetInt(ItemType.ArmorHead1.ToString()));
        Assert.Equal("80", shop.txtCoin.text);
        Assert.Equal("READY", armour.txtBtnName.text);
        Assert.Equal(armour.txtDesc, shop.txtDescrip.text);
        Assert.Contains("BuyArmor item=ArmorHead1", FirebaseAnalytics.Events);
        scene.Click("Armor1");
        Assert.Equal((int)ItemType.ArmorHead1, PlayerPrefs.GetInt(GameConfig.TextArmorUse));
        Assert.Equal("ACTIVATED", armour.txtBtnName.text);
        Assert.Equal(ItemType.ArmorHead1, Assert.Single(player.lstItem).type);

        // With 80 coins Armor6 is refused with the not-enough-coin text and stays unowned.
        scene.Click("Armor6");
        Assert.True(ui.panelQuest.gameObject.activeSelf);
        Assert.Equal(GameConfig.TextNotEnoughCoin, ui.panelQuest.txtQuest.text);
        Assert.Equal(0, PlayerPrefs.GetInt(ItemType.ArmorHead6.ToString()));

        scene.Click("Bow2");
        // Bow2 is bought, then equipped; 80 coins down to 30 means it costs 50.
        scene.Click("Bow2");
        Assert.Equal(30, PlayerPrefs.GetInt(GameConfig.TextCoin));
        Assert.Equal((int)BowType.Bow2, PlayerPrefs.GetInt(GameConfig.TextBowUse));
        Assert.Same(gm.arrSpriteBow[1], player.bowControl.GetComponent<SpriteRenderer>().sprite);

        // Emptying the slot writes back 5, the value an empty slot stores.
        scene.Click("Slot2");
        Assert.Equal(TYPE_ARROW.Null, shop.btnArrowSelect2.type);
        Assert.Equal(5, PlayerPrefs.GetInt(GameConfig.ArrowSelect1));
    }

    [Fact]
    public void PlayerWearsTheSavedSkin()
    {
        Start();
        // arrSkin is indexed by the saved skin, and each skin's sprites by PART_BODY.
        Sprite[] skin = gm.arrSkin[PlayerPrefs.GetInt(GameConfig.TextSkinUse)].arrSprite;
        Assert.Same(skin[(int)PART_BODY.HEAD], player.head.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(skin[(int)PART_BODY.LEFT_BOT_LEG], player.leftLegBot.GetComponent<SpriteRenderer>().sprite);
        Assert.Same(skin[(int)PART_BODY.RIGHT_FOOT], player.rightFoot.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void AnalyticsRecordsButtonsRateUsAndGameOver()
    {
        Start();
        scene.Click("Shop");
        Assert.Contains("ClickButton button=Shop", FirebaseAnalytics.Events);
        ui.panelRateUs.SetActive(true);
        scene.Click("Later");
        Assert.Contains("RateUs button=Later", FirebaseAnalytics.Events);
        Assert.False(ui.panelRateUs.activeSelf);
        gm.GameOver();
        Assert.Contains("GameOver score=0", FirebaseAnalytics.Events);
    }

    [Fact]
    public void SpawnersPlaySoundsAtRandomPitchAndParticlesFromTheirPool()
    {
        Start();
        // This stays on the menu without Play; 4.5 seconds gives the spawners time to fire.
        scene.Wait(4.5f);
        SpawnPool audio = PoolManager.Pools["Audio"];
        // Child 0 of both pools is left out: the audio count subtracts it, and the particle loop
        // starts at 1.
        Assert.Equal(1, audio.transform.childCount - 1);
        AudioSource sound = audio.transform.GetChild(1).GetComponent<AudioSource>();
        Assert.InRange(sound.pitch, 0.7f, 1.4f);
        // The generator seeded by Start makes the pitch repeatable, so this check gives the same
        // result on every run.
        Assert.NotEqual(1f, sound.pitch);
        Transform particles = PoolManager.Pools["Particles"].transform;
        int playing = 0;
        for (int i = 1; i < particles.childCount; i++)
            if (particles.GetChild(i).gameObject.activeSelf && particles.GetChild(i).GetComponent<ParticleSystem>() != null) playing++;
        Assert.InRange(playing, 1, 2);
    }
}
