/*
 * Tests for the boss levels. Each test loads World1-Boss with three revive mushrooms and a pass
 * trigger leading to World2-1, then builds the bosses and minions from a shared component list
 * plus their own script. It drives stomps, side hits and bullets through host triggers and timed
 * runs. It then checks death animations, lost mushrooms, spawned and removed children, and,
 * through AssertPassed, the victory panel that appears after a delay.
 */
using System;
using System.Linq;
using CreativeSpore.SmartColliders;
using EngineHost;
using UnityEngine;
using Xunit;

/// <summary>The boss levels.</summary>
public class BossTests : GameTest
{
    /// <summary>
    /// Components every boss and minion object gets. Each test appends the boss script it is
    /// testing.
    /// </summary>
    static readonly Type[] Enemy = { typeof(Rigidbody2D), typeof(Animator), typeof(SmartRectCollider2D), typeof(BoxCollider2D) };
    /// <summary>
    /// True once layer 0 of the enemy's animator is in the state named "Die".
    /// </summary>
    static bool Dying(GameObject g) => g.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Die");

    static void BossLevel()
    {
        // Starting with three mushrooms means a hit that costs one shows up as 2.
        PlayerPrefs.SetInt("ReviveMushroom", 3);
        Play("World1-Boss");
        Spawn("BossPass", Vector3.zero, g => Scenes.Make("World2-1", g), typeof(BossLevelPassTrigger));
    }

    static void Stomp(GameObject boss)
    {
        // Standing one unit above the enemy makes the trigger count as a hit from above rather
        // than from the side.
        Player.transform.position = boss.transform.position + Vector3.up;
        Host.Trigger(Player, boss);
    }

    /// <summary>
    /// A prefab with the enemy components, the script T and its death smoke.
    /// </summary>
    static GameObject Minion<T>(string name) => Smoke(Prefab(name, Enemy.Append(typeof(T)).ToArray()));

    /// <summary>Gives the enemy its death smoke, as the scene does.</summary>
    static GameObject Smoke(GameObject enemy)
    {
        foreach (MonoBehaviour mb in enemy.GetComponents<MonoBehaviour>())
            mb.GetType().GetField("smokeEffect")?.SetValue(mb, Prefab("Smoke"));
        return enemy;
    }

    static void AssertPassed()
    {
        // The panel is hidden at the moment of the check and shown 1.6 s later, so the pass is
        // delayed rather than instant.
        Assert.False(Active("BossVectoryPanel"));
        Host.Run(1.6f);
        Assert.True(Active("BossVectoryPanel"));
    }

    [Fact]
    public void CowBoss_SplitsWhenStompedAndTheLastOnePassesTheLevel()
    {
        BossLevel();
        GameObject manager = Spawn("Cows", Vector3.zero, g => g.GetComponent<CowBossManager>().cow_Boss = Minion<Cow_Boss>("Cow"), typeof(CowBossManager));
        GameObject cow = UnityEngine.Object.Instantiate(manager.GetComponent<CowBossManager>().cow_Boss, new Vector3(5, 0, 0), Quaternion.identity);
        cow.transform.parent = manager.transform;
        // Sets the upward speed given to the player by a stomp. The check below expects exactly
        // 10.
        cow.GetComponent<Cow_Boss>().thisDieReboundForce = 10;
        Host.Run(1.1f);
        Assert.Equal(12f, cow.transform.position.x, 2);
        Stomp(cow);
        Assert.Equal(10f, Player.GetComponent<Rigidbody2D>().velocity.y);
        Assert.True(Dying(cow));
        // Moving the player far away keeps the split cows from touching it while they appear.
        Player.transform.position = new Vector3(-20, 0, 0);
        Host.Run(1.1f);
        // The stomped cow becomes two children facing opposite ways, with x scales of -0.8 and
        // 0.8.
        Assert.Equal(new[] { -0.8f, 0.8f }, manager.GetComponentsInChildren<Cow_Boss>().Select(c => c.transform.localScale.x));
        foreach (Cow_Boss small in manager.GetComponentsInChildren<Cow_Boss>()) small.transform.localScale = new Vector3(0.4f, 0.4f, 1);
        // Each half gets 0.5 s after its stomp. The extra 0.6 s afterwards lets the last one be
        // removed before the children are counted.
        foreach (Cow_Boss small in manager.GetComponentsInChildren<Cow_Boss>()) { Stomp(small.gameObject); Host.Run(0.5f); }
        Host.Run(0.6f);
        Assert.Equal(0, manager.transform.childCount);
        AssertPassed();
    }

    [Fact]
    public void CowBoss_WalksRushesAtAGroundedPlayerAndHurtsFromTheSide()
    {
        BossLevel();
        GameObject cow = Spawn("Cow", new Vector3(3, 0, 0), g => { g.GetComponent<Cow_Boss>().walkSpeed = 6; g.GetComponent<Cow_Boss>().attackDistance = 20; g.GetComponent<Cow_Boss>().moveDistance = 4; Smoke(g); }, Enemy.Append(typeof(Cow_Boss)).ToArray());
        Host.Run(1.1f);
        Assert.True(cow.GetComponent<Rigidbody2D>().velocity.x < 0);
        Host.Run(1f);
        Assert.True(cow.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Aggro"));
        Host.Run(1.6f);
        Assert.Equal(3f + 7f - 4f, cow.transform.position.x, 1);
        Player.transform.position = cow.transform.position + Vector3.right;
        Host.Trigger(Player, cow);
        // A hit from the side costs one of the three mushrooms.
        Assert.Equal(2, Pref("ReviveMushroom"));
    }

    [Fact]
    public void EggBoss_FourStompsSpeedUpHatchAndKillTheMinions()
    {
        BossLevel();
        GameObject egg = Spawn("Egg", new Vector3(5, 0, 0), g =>
        {
            g.GetComponent<Egg_Boss>().miniBoss = Minion<Egg_MiniBoss>("EggMini");
            g.GetComponent<Egg_Boss>().miniBosses = Scenes.Make("EggMinis").transform;
            Smoke(g);
        }, Enemy.Append(typeof(Egg_Boss)).ToArray());
        Host.Frame();
        Stomp(egg);
        // The first stomp raises walkSpeed to 5. By 2.2 s it is back to 3 and three minions have
        // hatched, one of them within 0.7 s.
        Assert.Equal(5f, egg.GetComponent<Egg_Boss>().walkSpeed);
        Host.Run(0.7f);
        Assert.Equal(1, N("EggMinis").transform.childCount);
        Host.Run(1.5f);
        Assert.Equal(3f, egg.GetComponent<Egg_Boss>().walkSpeed);
        Assert.Equal(3, N("EggMinis").transform.childCount);
        Stomp(egg);
        Stomp(egg);
        // Stomps two to four kill the egg and every hatched minion, and the minions are removed
        // once the level passes.
        Stomp(egg);
        Assert.True(Dying(egg));
        Assert.All(N("EggMinis").GetComponentsInChildren<Egg_MiniBoss>(), m => Assert.True(Dying(m.gameObject)));
        AssertPassed();
        Assert.Equal(0, N("EggMinis").transform.childCount);
    }

    [Fact]
    public void EggBoss_MinionDiesToStompAxeOrInvinciblePlayerAndHurtsOtherwise()
    {
        BossLevel();
        // Three identical minions at x = 2, each killed in a different way.
        GameObject Mini() => Spawn("Mini", new Vector3(2, 0, 0), g => Smoke(g), Enemy.Append(typeof(Egg_MiniBoss)).ToArray());
        GameObject stomped = Mini(), axed = Mini(), side = Mini();
        Stomp(stomped);
        // A copy of the player's bullet prefab touching the minion counts as the axe.
        Host.Trigger(axed, UnityEngine.Object.Instantiate(Ctrl.bullet));
        // With the player one unit to the left, the trigger is a side hit: the minion lives and a
        // mushroom is lost.
        Player.transform.position = side.transform.position - Vector3.right;
        Host.Trigger(Player, side);
        Assert.True(Dying(stomped) && Dying(axed) && !Dying(side));
        Assert.Equal(2, Pref("ReviveMushroom"));
        // The same side contact kills the minion once the player is invincible.
        Ctrl.isInvincible = true;
        Host.Trigger(Player, side);
        Assert.True(Dying(side));
    }

    [Fact]
    public void FrogBoss_AtMostThreeMinionsAndKillingAllPassesTheLevel()
    {
        BossLevel();
        GameObject frogs = Spawn("Frogs", Vector3.zero, g => g.GetComponent<Frog_Boss_Manager>().frog_Mini_BossPrefab = Minion<Frog_MiniBoss>("Frog"), typeof(Frog_Boss_Manager));
        // Four spawn requests 0.6 s apart leave only three frog children.
        for (int i = 0; i < 4; i++) { Frog_Boss_Manager.instance.MiniBossSpawn(new Vector3(4, 0, 0)); Host.Run(0.6f); }
        Assert.Equal(3, frogs.transform.childCount);
        Frog_Boss_Manager.instance.KillAllFrog_Boss();
        Assert.All(frogs.GetComponentsInChildren<Frog_MiniBoss>(), f => Assert.True(Dying(f.gameObject)));
        AssertPassed();
        Assert.Equal(0, frogs.transform.childCount);
    }

    [Fact]
    public void WormBoss_TailStompsTakeItsFourLives()
    {
        BossLevel();
        GameObject worm = Spawn("Worm", Vector3.zero, g => Smoke(g), typeof(Animator), typeof(Worm_Boss));
        // The tail is a child object with its own collider, and the stomps are triggered on the
        // tail rather than on the worm.
        Scenes.Add<BoxCollider2D>("Tail", worm).gameObject.AddComponent<TailCollider>();
        Player.transform.position = new Vector3(2, 0.5f, 0);
        Host.Trigger(Player, N("Tail"));
        // One stomp from above, at y = 0.5, leaves 3 of the worm's 4 HP.
        Assert.Equal(3, worm.GetComponent<Worm_Boss>().HP);
        Player.transform.position = new Vector3(2, -0.5f, 0);
        Host.Trigger(Player, N("Tail"));
        Player.transform.position = Vector3.up;
        for (int i = 0; i < 3; i++) Host.Trigger(Player, N("Tail"));
        Assert.True(Dying(worm));
        Assert.False(C<BoxCollider2D>("Tail").enabled);
        AssertPassed();
        // After the pass the worm reads as false through the null-like test for destroyed objects.
        Assert.False(worm);
    }

    [Fact]
    public void BossLevelPass_SavesAsALevelPassAndShowsTheBossPanel()
    {
        BossLevel();
        Big();
        // Collects the level's second star before passing.
        Host.Trigger(Player, Spawn("Star2", Vector3.zero, null, typeof(BoxCollider2D), typeof(UnlockLevelStar)));
        BossLevelPassTrigger.instance.PassBossLevel();
        AssertPassed();
        // The boss level is saved with state 3 and its star. World2-1 opens with state 1, the star
        // total is 1, and the last service call submits the score.
        Assert.Equal(3, Level("World1-Boss").state);
        Assert.Equal(1, Level("World1-Boss").star2);
        Assert.Equal(1, Level("World2-1").state);
        Assert.Equal(1, PlayerPrefs.GetInt("Star"));
        Assert.Equal(2, Game.mamioState);
        Assert.True(Ctrl.isUpdate);
        Assert.Equal("SubmitScore", UnityToJava.Instance.calls.Last()[0]);
    }
}
