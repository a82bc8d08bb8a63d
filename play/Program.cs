/*
 * Builds the scene, runs one frame and prints the commands and the first screen. It then reads
 * commands from standard input until input ends or quit is given. Each line is split on spaces and
 * echoed back. The mouse commands remember the last position, so up releases where the pointer
 * was; click looks up a named button, wait passes time and show prints the state. Show lists the
 * active panels with their texts, the GameManager's player and enemies, and the active children of
 * the two spawn pools.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: builds the scene, then reads one command a line from standard input and runs frames.
/// </summary>
public static class Program
{
    public static void Main()
    {
        GameScene scene = GameScene.Load();
        // The first listing is printed after one frame has run, not straight after building.
        scene.Step();
        Console.WriteLine("Commands: down X Y, move X Y, up, click NAME, wait SECONDS, show, quit");
        Show(scene);
        // Kept between commands. An up before any down or move releases at the origin.
        Vector3 mouse = Vector3.zero;
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries keeps repeated spaces from making empty words. A blank line
            // yields no words and is skipped without an echo.
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            try
            {
                switch (words[0])
                {
                    case "down":
                    case "move":
                        // down and move are handled alike: both set the position and hold the
                        // button. Words after the two numbers are ignored.
                        mouse = new Vector3(Number(words[1]), Number(words[2]), 0);
                        scene.Mouse(mouse, true);
                        break;
                    case "up":
                        scene.Mouse(mouse, false);
                        break;
                    case "click":
                        if (!scene.Click(words[1])) Console.WriteLine("no button " + words[1] + " on screen");
                        break;
                    case "wait":
                        scene.Wait(Number(words[1]));
                        break;
                    case "show":
                        Show(scene);
                        break;
                    case "quit":
                        return;
                    default:
                        Console.WriteLine("unknown command " + words[0]);
                        break;
                }
            }
            catch (IndexOutOfRangeException)
            {
                Console.WriteLine("missing a value for " + words[0]);
            }
            catch (FormatException)
            {
                // float.Parse throws this for a word that isn't a number, such as "move a 3".
                Console.WriteLine("not a number in " + line.Trim());
            }
        }
    }

    static float Number(string word)
    {
        // The invariant culture means "0.5" parses the same on any system locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    // What the screen would show: the active panels with their texts, the characters with their
    // items, the arrows in flight and the reward texts.
    public static void Show(GameScene scene)
    {
        foreach (GameObject panel in scene.panels)
            if (panel.activeInHierarchy)
            {
                var texts = new List<string>();
                Texts(panel.transform, "", texts);
                // Prints the panel name, followed by its non-empty texts separated by commas when
                // it has any.
                Console.WriteLine("panel " + panel.name + (texts.Count > 0 ? ": " + string.Join(", ", texts) : string.Empty));
            }
        GameManager gm = scene.gameManager;
        Console.WriteLine("game " + gm.gameState + ", score " + gm.score + ", coin " + gm.coin);
        Character player = gm.player;
        // An inactive player prints "gone". Otherwise the line shows his state, his visible items
        // and the name of the bow's sprite.
        Console.WriteLine("player at " + player.transform.position + ", " + (player.gameObject.activeSelf ? player.state + Items(player.lstItem)
            + ", bow " + player.bowControl.GetComponent<SpriteRenderer>().sprite.name : "gone"));
        foreach (CharacterBase enemy in gm.lstEnemy)
        {
            // lstItem is read from whichever of Character or CharRun the enemy is. Any other kind,
            // such as MagicControl, passes null, and Items then adds nothing.
            Character archer = enemy as Character;
            CharRun tanker = enemy as CharRun;
            Console.WriteLine("enemy " + enemy.name + " at " + enemy.transform.position + ", " + enemy.state
                + Items(archer != null ? archer.lstItem : tanker != null ? tanker.lstItem : null));
        }
        Transform pool = PathologicalGames.PoolManager.Pools[GameConfig.TextPool].transform;
        for (int i = 0; i < pool.childCount; i++)
        {
            ArrowControl arrow = pool.GetChild(i).GetComponent<ArrowControl>();
            // Only active arrows that have been released count as in flight; an arrow that is
            // active but not yet released is skipped.
            if (arrow != null && arrow.gameObject.activeSelf && arrow.isReleaseBow)
                Console.WriteLine("arrow in flight at " + arrow.transform.position + " from " + arrow.GetOwner());
        }
        Transform poolText = PathologicalGames.PoolManager.Pools[GameConfig.TextPoolText].transform;
        for (int i = 0; i < poolText.childCount; i++)
        {
            TextDamage text = poolText.GetChild(i).GetComponent<TextDamage>();
            if (text != null && text.gameObject.activeSelf)
                Console.WriteLine("text \"" + text.txtDamage.text + "\" at " + text.transform.position);
        }
    }

    // The items a character holds that are on screen, with their types and positions.
    static string Items(List<Item> items)
    {
        // Builds one ", TYPE at POSITION" piece per active item and returns an empty string for
        // null or no visible items.
        string line = string.Empty;
        if (items != null)
            foreach (Item item in items)
                if (item.gameObject.activeSelf) line += ", " + item.type + " at " + item.transform.position;
        return line;
    }

    static void Texts(Transform t, string path, List<string> texts)
    {
        // Walks the tree depth first and visits only active children. The path prefix is replaced
        // rather than added to: below an object with a Button, texts start with that button's
        // name. So a Count label under Arrow1 showing 3 lists as Arrow1 Count "3".
        Text text = t.GetComponent<Text>();
        if (text != null && text.text != string.Empty) texts.Add(path + t.name + " \"" + text.text + "\"");
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) Texts(t.GetChild(i), t.GetComponent<Button>() != null ? t.name + " " : path, texts);
    }
}
