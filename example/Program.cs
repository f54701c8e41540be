// The start: plays the engine's part (scenes, frames, input, collisions) for one short session of
// the game, printing what the game shows at each step. Every result comes from the game's scripts.
using System;
using System.IO;
using System.Linq;
using CreativeSpore.SmartColliders;
using EngineHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Looks the object up by name in the scene now loaded; Named is emptied on every load, so a
    /// name that only another scene had throws KeyNotFoundException.
    /// </summary>
    static string Text(string name) => Scenes.Named[name].GetComponent<Text>().text;

    static void ShowMap()
    {
        Console.WriteLine($"  stars {Text("StarText")}, lives {Text("LifeText")}, coins {Text("CoinsText")}, axes {Text("BulletText")}");
        foreach (string level in new[] { "World1-1", "World1-2" })
        {
            Transform btn = Scenes.Named[level].transform;
            // Joins the names of the active star children, which are "1", "2" and "3", so a button
            // showing its first two stars prints '12' and one showing none prints ''.
            string stars = string.Concat(btn.Find("Stars").Cast<Transform>().Where(t => t.gameObject.activeInHierarchy).Select(t => t.name));
            Console.WriteLine($"  {level}: {btn.GetComponent<Image>().sprite.name}, New {btn.Find("New").gameObject.activeSelf}, star row '{stars}'");
        }
        // A tab counts as open when its sprite is the one named "Unlock", the sprite the map's
        // MenuManager is given as unlockSprite.
        var open = Enumerable.Range(0, 4).Where(i => Scenes.Named["Tab" + i].GetComponent<Image>().sprite.name == "Unlock");
        Console.WriteLine("  world tabs open: " + string.Join(", ", open.Select(i => "World" + (i + 1))));
    }

    static void Main()
    {
        // A fresh folder for each run, so nothing saved by an earlier run is read; it is deleted
        // after the last step.
        string save = Path.Combine(Path.GetTempPath(), "game-example-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", save);
        // The sceneLoaded handler must be in place before the first LoadScene, or no objects would
        // be built for it.
        Scenes.Register();

        Console.WriteLine("1. Open the map");
        SceneManager.LoadScene("Level");
        Host.Frame();
        ShowMap();

        Console.WriteLine("2. Tap World1-1");
        Scenes.Named["World1-1"].GetComponent<ChooseLevelBtn>().LevelBtnEvent();
        Console.WriteLine("  scene: " + SceneManager.GetActiveScene().name);
        Host.Frame();
        Console.WriteLine("  scene: " + SceneManager.GetActiveScene().name);

        Console.WriteLine("3. Play World1-1");
        GameObject player = Scenes.Named["Player"];
        // IsGrounded is true when any bottom skin ray reports contact, so setting one lets the
        // jump code treat the player as standing.
        player.GetComponent<SmartPlatformCollider>().SkinBottomRayContacts[1] = true;
        Host.Press(KeyCode.RightArrow);
        // At WalkingSpeed 3, each second held moves 3 units, so 1.5 s from the origin ends near x
        // = 4.5 if every frame sees the key.
        Host.Run(1.5f);
        Host.Release(KeyCode.RightArrow);
        Console.WriteLine("  walked right to x = " + player.transform.position.x.ToString("F2"));
        GameObject box = Scenes.Named["CoinBox"];
        box.SendMessage("OnSmartCollisionStay2D", new SmartCollision2D { collider = player.GetComponent<Collider2D>(), gameObject = player, contacts = new[] { new ContactPoint2D { normal = Vector2.up * -1 } } });
        Host.Run(0.5f);
        Console.WriteLine($"  hit the box from below: coins this run {CoinsManager.instance.coinsNum}, box sprite {box.GetComponent<SpriteRenderer>().sprite.name}");
        Host.Trigger(player, Scenes.Named["Star1"]);
        Host.Frame();
        Console.WriteLine("  took Star1: HUD star 0 colour " + Scenes.Named["HudStar0"].GetComponent<Image>().color);
        Host.Trigger(player, Scenes.Named["Flag"]);
        Console.WriteLine("  touched the flag: victory panel shown " + Scenes.Named["VectoryPanel"].activeSelf);

        Console.WriteLine("4. The time left turns into coins");
        Host.Run(8f);
        Console.WriteLine($"  time left {Text("VectoryPanelTime")}, saved coins {PlayerPrefs.GetInt("Coins")}");

        Console.WriteLine("5. Back to the map");
        Scenes.Named["VectoryPanel"].GetComponent<VectoryManager>().BackToMap();
        Host.Frame();
        ShowMap();
        Directory.Delete(save, true);
    }
}
