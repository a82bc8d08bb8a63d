using System.Collections.Generic;
using Firebase.Analytics;
using PathologicalGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the same scene as play/ and drives it: starts, clicks, mouse drags and frames.
/// </summary>
public abstract class GameTest
{
    protected GameScene scene;
    protected GameManager gm { get { return scene.gameManager; } }
    protected UIManager ui { get { return scene.uiManager; } }
    protected Character player { get { return gm.player; } }

    // A first start on fresh settings, then a later start unless firstRun.
    protected void Start(bool firstRun = false)
    {
        PlayerPrefs.DeleteAll();
        FirebaseAnalytics.Events.Clear();
        Random.InitState(3);
        Restart();
        if (!firstRun) Restart();
    }

    protected void Restart()
    {
        scene = GameScene.Load();
        scene.Step();
    }

    protected void Play()
    {
        Start();
        Assert.True(scene.Click("Play"));
    }

    protected T Spawn<T>(string name)
    {
        return PoolManager.Pools[GameConfig.TextPool].Spawn(name).GetComponent<T>();
    }

    // Enemies are spawned the way GameManager.InitEnemy spawns them.
    protected Character Archer(float x, float y)
    {
        Character archer = Spawn<Character>(GameConfig.TextArchers);
        archer.transform.position = new Vector3(x, y, 0);
        archer.Init(CHAR_TYPE.ENEMY);
        gm.lstEnemy.Add(archer);
        return archer;
    }

    protected CharRun Tanker()
    {
        CharRun tanker = Spawn<CharRun>(GameConfig.TextTanker);
        tanker.transform.position = new Vector3(GameManager.screenSize.x, player.transform.position.y - 0.3f, 0);
        tanker.Init();
        gm.lstEnemy.Add(tanker);
        return tanker;
    }

    protected MagicControl Mage()
    {
        gm.arrPosMagicUse.Add(gm.arrayPositionMagic[0]);
        gm.arrayPositionMagic.RemoveAt(0);
        MagicControl mage = Spawn<MagicControl>(GameConfig.TextMagic);
        mage.SetTeleport();
        mage.Init(gm.arrPosMagicUse[gm.arrPosMagicUse.Count - 1]);
        gm.lstEnemy.Add(mage);
        return mage;
    }

    // A released arrow flying level at the target from one unit away, on its owner's side.
    protected ArrowControl Shoot(Vector3 target, CHAR_TYPE owner = CHAR_TYPE.PLAYER, TYPE_ARROW type = TYPE_ARROW.Default)
    {
        ArrowControl arrow = Spawn<ArrowControl>(GameConfig.TextArrow);
        arrow.Init(null, owner, type);
        float side = owner == CHAR_TYPE.PLAYER ? -1 : 1;
        arrow.transform.position = target + new Vector3(side, 0, 0);
        arrow.rig.bodyType = RigidbodyType2D.Dynamic;
        arrow.rig.velocity = new Vector2(-side * 15, 0);
        arrow.isReleaseBow = true;
        scene.Step(8);
        return arrow;
    }

    // Press in front of the player and drag down-left, still held: returns where the mouse is.
    protected Vector3 Drag()
    {
        Vector3 press = scene.ToScreen(player.transform.position + new Vector3(0.5f, 0.5f, 0));
        scene.Mouse(press, true);
        scene.Mouse(press - new Vector3(60, 60, 0), true);
        scene.Mouse(press - new Vector3(120, 120, 0), true);
        scene.Mouse(press - new Vector3(120, 120, 0), true);
        return press - new Vector3(120, 120, 0);
    }

    // A drag, then release: returns the arrow shot.
    protected GameObject DragShoot()
    {
        Vector3 held = Drag();
        GameObject arrow = player.bowControl.arrow;
        scene.Mouse(held, false);
        return arrow;
    }

    protected List<string> FloatingTexts()
    {
        var texts = new List<string>();
        Transform pool = PoolManager.Pools[GameConfig.TextPoolText].transform;
        for (int i = 0; i < pool.childCount; i++)
            if (pool.GetChild(i).gameObject.activeSelf && pool.GetChild(i).GetComponent<TextDamage>() != null)
                texts.Add(pool.GetChild(i).GetComponent<TextDamage>().txtDamage.text);
        return texts;
    }
}
