/*
 * Plays level scenes, mostly World1-1, through the engine host and checks how input, question
 * boxes, bricks, pickups, damage, death, checkpoints, keys, stars, pausing and finishing a level
 * change the scene, the HUD and the saved PlayerPrefs and level XML. Each test first sets any
 * PlayerPrefs or saved XML it needs, calls Play, and then alternates inputs or faked contacts with
 * Host.Frame or Host.Run before it asserts. Boxes, bricks and pickups are made with Spawn so their
 * fields are set before Awake, and their rewards are Prefab templates whose copies Clones counts
 * by name.
 */
using System;
using System.Linq;
using CreativeSpore.SmartColliders;
using EngineHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>A level scene, the player and what it meets.</summary>
public class LevelTests : GameTest
{
    /// <summary>
    /// This component set is shared by every reward prefab; Pickup and the star prefab add a
    /// PolygonCollider2D on top of it.
    /// </summary>
    static readonly Type[] MushroomParts = { typeof(Rigidbody2D), typeof(Animator), typeof(SmartRectCollider2D), typeof(SpriteRenderer), typeof(BoxCollider2D) };
    /// <summary>
    /// The pickup script is appended after the body, colliders and renderer, and the tag is set in
    /// setup before Awake; only the star test passes a tag.
    /// </summary>
    static GameObject Pickup(string name, Type script, string tag = "Untagged") =>
        Spawn(name, new Vector3(1, 0, 0), g => g.tag = tag, MushroomParts.Append(typeof(PolygonCollider2D)).Append(script).ToArray());

    /// <summary>
    /// Builds a box at (0, 2, 0) with all four reward prefabs, the coin and the hard-box sprite set
    /// before Awake, then steps one frame before the caller hits it.
    /// </summary>
    static Box BoxOf(BoxType type)
    {
        var box = Spawn("Box", new Vector3(0, 2, 0), g =>
        {
            var b = g.GetComponent<Box>();
            b.boxType = type;
            b.coin = Scenes.CoinPrefab();
            b.mushroom = Prefab("Mushroom", MushroomParts.Append(typeof(Mushroom)).ToArray());
            b.flower = Prefab("Flower", MushroomParts.Append(typeof(Flower)).ToArray());
            b.invincibleStar = Prefab("Star", MushroomParts.Append(typeof(PolygonCollider2D)).Append(typeof(InvincibleStar)).ToArray());
            b.reviveMushroom = Prefab("Revive", MushroomParts.Append(typeof(ReviveMushroom)).ToArray());
            b.hardBoxSprite = Scenes.Art("HardBox");
        }, typeof(SpriteRenderer), typeof(Box)).GetComponent<Box>();
        Host.Frame();
        return box;
    }

    /// <summary>
    /// Fakes the player touching target with a downward normal (0, -1); every box and brick test
    /// uses this as a hit from underneath.
    /// </summary>
    static void FromBelow(Component target) => Touch(target.gameObject, Player, 0, -1);

    [Fact]
    public void MoveJumpThrow_KeysAndButtonsDriveThePlayer()
    {
        Play();
        Host.Press(KeyCode.RightArrow);
        Host.Run(1f);
        Assert.InRange(Player.transform.position.x, 2.8f, 3.1f);
        Assert.Equal(1f, Ctrl.horizontalCoefficient);
        Assert.True(Ctrl.m_animator.GetCurrentAnimatorStateInfo(0).IsName("Walking"));
        Host.Release(KeyCode.RightArrow);
        // The on-screen Left button is tested apart from the arrow keys; a negative x scale shows
        // that the player is facing left.
        Host.PressButton("Left");
        Host.Frame();
        Assert.True(Player.transform.localScale.x < 0);
        Host.ReleaseButton("Left");
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Equal(Ctrl.JumpSpeed, Player.GetComponent<Rigidbody2D>().velocity.y);
        // Velocity is zeroed while Space is still held, to show that the jump is not applied again
        // on the following frame.
        Player.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Host.Frame();
        Assert.Equal(0f, Player.GetComponent<Rigidbody2D>().velocity.y);
        // isShoot allows throwing and NowBulletNum holds the axes left; one F press throws one axe
        // and takes the count from 2 to 1.
        Ctrl.isShoot = true;
        PlayerPrefs.SetInt("NowBulletNum", 2);
        Host.Press(KeyCode.F);
        Host.Frame();
        Assert.Equal(1, Clones("Axe"));
        Assert.Equal(1, Pref("NowBulletNum"));
        // The axe flies with direction -1 because the Left button turned the player to face left
        // earlier in the test.
        Assert.Equal(-1f, UnityEngine.Object.FindObjectsOfType<Bullet>()[0].moveDirection);
    }

    [Fact]
    public void MoveJumpThrow_AxeFliesBouncesAndIsRemovedOnAWallOrUnseen()
    {
        Play();
        Ctrl.isShoot = true;
        PlayerPrefs.SetInt("MaxBulletNum", 5);
        // GetBullet fills NowBulletNum up to MaxBulletNum, here 5.
        BulletManager.instance.GetBullet();
        Assert.Equal(5, Pref("NowBulletNum"));
        // Holding NewShoot for 0.5 s must leave exactly one axe, so holding the button does not
        // throw again within that time.
        Host.PressButton("NewShoot");
        Host.Run(0.5f);
        Host.ReleaseButton("NewShoot");
        var axe = UnityEngine.Object.FindObjectsOfType<Bullet>().Single();
        Assert.InRange(axe.transform.position.x, 3f, 4f);
        // A contact with an upward normal (0, 1), as from the ground, bounces the axe with y
        // velocity 8 and it survives the frame; a sideways normal (-1, 0), as from a wall, removes
        // it.
        Host.Collide(axe.gameObject, N("CoinsManager"), new Vector2(0, 1));
        Assert.Equal(8f, axe.GetComponent<Rigidbody2D>().velocity.y);
        Host.Frame();
        Assert.True(axe);
        Host.Collide(axe.gameObject, N("CoinsManager"), new Vector2(-1, 0));
        Host.Frame();
        Assert.False(axe);
        // The player is moved to x 20 and a second axe is thrown; with nothing to hit, it must be
        // gone after one more second in flight.
        Player.transform.position = new Vector3(20, 0, 0);
        Host.PressButton("NewShoot");
        Host.Run(0.5f);
        Assert.InRange(UnityEngine.Object.FindObjectsOfType<Bullet>().Single().transform.position.x, 23f, 24f);
        Host.Run(1f);
        Assert.Equal(0, Clones("Axe"));
    }

    [Fact]
    public void QuestionBoxes_OneCoinBoxPaysOnceShakesAndTurnsHard()
    {
        Play();
        GameObject box = N("CoinBox");
        // Two hits in a row, with no frame between them, must still pay only one coin.
        FromBelow(box.transform);
        FromBelow(box.transform);
        Assert.Equal(1, CoinsManager.instance.coinsNum);
        Assert.Equal(1, Clones("Coin"));
        // Two frames into the shake the box is above its rest height of 3; after 0.5 s it is back
        // at 3, shows the hard sprite and the coin copy is gone, and a further hit pays nothing.
        Host.Frame();
        Host.Frame();
        Assert.True(box.transform.position.y > 3f);
        Host.Run(0.5f);
        Assert.Equal("HardBox", box.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(3f, box.transform.position.y, 3);
        Assert.Equal(0, Clones("Coin"));
        FromBelow(box.transform);
        Assert.Equal(1, CoinsManager.instance.coinsNum);
    }

    [Fact]
    public void QuestionBoxes_EachTypeGivesItsReward()
    {
        Play();
        // A GrowUpBox gives a Mushroom to the small body, and a Flower once Big has switched to
        // the large body.
        FromBelow(BoxOf(BoxType.GrowUpBox));
        Assert.Equal(1, Clones("Mushroom"));
        Big();
        FromBelow(BoxOf(BoxType.GrowUpBox));
        Assert.Equal(1, Clones("Flower"));
        FromBelow(BoxOf(BoxType.InvincibleBox));
        Assert.Equal(1, Clones("Star"));
        FromBelow(BoxOf(BoxType.ReviveBox));
        Assert.Equal(1, Clones("Revive"));
        // Spawn gave this box no tag, so the BigBox tag must come from the box itself.
        Box big = BoxOf(BoxType.BigBox);
        Assert.Equal("BigBox", big.tag);
        FromBelow(big);
        // One frame after the hit the thrown coins are checked by ranges of count and speed, not
        // exact values.
        Host.Frame();
        var coins = UnityEngine.Object.FindObjectsOfType<Coins>();
        Assert.InRange(coins.Length, 3, 8);
        Assert.All(coins, c => Assert.InRange(c.GetComponent<Rigidbody2D>().velocity.magnitude, 7f, 10f));
        // Seven more hits 0.3 s apart, eight in all, followed by 0.6 s must use the box up and
        // destroy it.
        for (int hit = 1; hit < 8; hit++) { Host.Run(0.3f); FromBelow(big); }
        Host.Run(0.6f);
        Assert.False(big);
    }

    [Fact]
    public void Bricks_BigBodyBreaksSmallShakesCoinBrickPaysOnce()
    {
        Play();
        // Local helper that builds a brick at (0, 2, 0) with its break effect, coin prefab and
        // hard sprite set before Awake.
        GameObject Brick(BrickType type) => Spawn("Brick", new Vector3(0, 2, 0), g =>
        {
            g.GetComponent<Brick>().brickType = type;
            g.GetComponent<Brick>().BrickBreakEffect = Prefab("BreakEffect");
            g.GetComponent<Brick>().coin = Scenes.CoinPrefab();
            g.GetComponent<Brick>().hardBoxSprite = Scenes.Art("HardBrick");
        }, typeof(SpriteRenderer), typeof(Brick));
        GameObject brick = Brick(BrickType.CanDestroy);
        // Five hits from the small body, one frame apart, only shake the brick, and 0.3 s later it
        // is back at y 2.
        for (int i = 0; i < 5; i++) { FromBelow(brick.transform); Host.Frame(); }
        Host.Run(0.3f);
        Assert.Equal(2f, brick.transform.position.y, 3);
        // After Big switches to the large body, one hit breaks a CanDestroy brick.
        Big();
        FromBelow(brick.transform);
        Host.Frame();
        Assert.False(brick);
        Assert.Equal(1, Clones("BreakEffect"));
        // A NotDestroy brick pays one coin on the first hit; once 0.3 s has passed it has turned
        // hard, pays nothing on the second hit and stays in place.
        GameObject coinBrick = Brick(BrickType.NotDestroy);
        FromBelow(coinBrick.transform);
        Host.Run(0.3f);
        FromBelow(coinBrick.transform);
        Assert.Equal(1, CoinsManager.instance.coinsNum);
        Assert.Equal("HardBrick", coinBrick.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(coinBrick);
    }

    [Fact]
    public void Coins_TakenCoinsAreSavedWithTheMultiplier()
    {
        Play();
        GameObject coin = UnityEngine.Object.Instantiate(Scenes.CoinPrefab());
        Host.Trigger(Player, coin);
        Host.Frame();
        Assert.False(coin);
        // With 5 coins saved, one coin taken and a multiplier of 2, save is expected to store 7,
        // which matches 5 + 1 × 2.
        CoinsManager.instance.coins_Multiple = 2;
        PlayerPrefs.SetInt("Coins", 5);
        CoinsManager.instance.save();
        Assert.Equal(7, Pref("Coins"));
    }

    [Fact]
    public void Grow_MushroomGrowsTheSmallBodyAndSizesTheColliders()
    {
        Play();
        Host.Trigger(Player, Pickup("Mushroom", typeof(Mushroom)));
        // 1.2 s covers the growth; the two exact sizes are the large body's smart collider height
        // and the PlayerBox height.
        Host.Run(1.2f);
        Assert.True(Active("Player_Big"));
        Assert.False(Active("Player_Small"));
        Assert.Equal(1.326531f, Player.GetComponent<SmartPlatformCollider>().Size.y);
        Assert.Equal(1.309223f, C<BoxCollider2D>("PlayerBox").size.y);
        // The mushroom leaves the player able to move but not to throw, unlike the flower.
        Assert.True(Ctrl.isMove);
        Assert.False(Ctrl.isShoot);
    }

    [Fact]
    public void Grow_FlowerArmsTheAxesAndGrowsTheSmallBody()
    {
        // MaxBulletNum is set before Play; the flower is expected to fill NowBulletNum up to it,
        // which is 6.
        PlayerPrefs.SetInt("MaxBulletNum", 6);
        Play();
        Host.Trigger(Player, Pickup("Flower", typeof(Flower)));
        Host.Run(1.2f);
        Assert.True(Active("Player_Big") && Ctrl.isShoot);
        Assert.Equal(6, Pref("NowBulletNum"));
    }

    [Fact]
    public void Grow_MushroomWalksWhenItRunsAndTurnsAtWalls()
    {
        Play();
        GameObject mushroom = Pickup("Mushroom", typeof(Mushroom));
        // The mushroom walks only after its Run trigger; at speed 2 for 0.5 s from x 1 it ends
        // near x 2, since 1 + 2 × 0.5 = 2.
        mushroom.GetComponent<Mushroom>().walkSpeed = 2;
        Host.Frame();
        mushroom.GetComponent<Animator>().SetTrigger("Run");
        Host.Run(0.5f);
        Assert.Equal(2f, mushroom.transform.position.x, 1);
        // A contact on the right skin ray counts as a wall and turns the mushroom to face left.
        mushroom.GetComponent<SmartRectCollider2D>().SkinRightRayContacts[0] = true;
        Host.Frame();
        Assert.True(mushroom.transform.localScale.x < 0);
    }

    [Fact]
    public void InvincibleStar_RisesMovesAndGivesTwentySeconds()
    {
        Play();
        GameObject star = Pickup("Star", typeof(InvincibleStar), "InvincibleStar");
        star.GetComponent<InvincibleStar>().horizontalSpeed = 3;
        // Title music is started so the test can see it stop while the star is in effect and start
        // again afterwards.
        MusicManager.instance.PlayMusic(MusicManager.instance.BGM_Title);
        // After 2.1 s the star has risen from y 0 to y 1; a contact from the ground then gives it
        // horizontal speed 3.
        Host.Run(2.1f);
        Assert.Equal(1f, star.transform.position.y, 3);
        Host.Collide(star, N("CoinsManager"), new Vector2(0, 1));
        Assert.Equal(3f, star.GetComponent<Rigidbody2D>().velocity.x);
        Host.Trigger(Player, star);
        Assert.True(Ctrl.isInvincible);
        Assert.True(Player.transform.Find("SmallStarEffect(Clone)"));
        Assert.True(SoundManager.instance.invincibleAudio.isPlaying);
        Assert.False(MusicManager.instance.musicAudio.isPlaying);
        // While invincible, a hit still shrinks the player, but ReviveMushroom, which is 0 after
        // the prefs wipe, must not change.
        Ctrl.Danger();
        Assert.True(Active("Player_Small"));
        Assert.Equal(0, Pref("ReviveMushroom"));
        // 20.1 s lets the twenty-second effect run out.
        Host.Run(20.1f);
        Assert.False(Ctrl.isInvincible);
        Assert.False(Player.transform.Find("SmallStarEffect(Clone)"));
        Assert.True(MusicManager.instance.musicAudio.isPlaying);
        Assert.False(SoundManager.instance.invincibleAudio.isPlaying);
    }

    [Fact]
    public void ExtraLife_ReviveMushroomAddsALife()
    {
        // 3 saved lives plus the pickup gives 4, and the pickup is destroyed a frame later.
        PlayerPrefs.SetInt("ReviveMushroom", 3);
        Play();
        GameObject life = Pickup("Revive", typeof(ReviveMushroom));
        Host.Trigger(Player, life);
        Host.Frame();
        Assert.Equal(4, Pref("ReviveMushroom"));
        Assert.False(life);
    }

    [Fact]
    public void GettingHurt_BigShrinksAndHidesThenSmallDies()
    {
        PlayerPrefs.SetInt("ReviveMushroom", 3);
        Play();
        Big();
        Ctrl.isShoot = true;
        PlayerPrefs.SetInt("NowBulletNum", 3);
        // The first hit on the large body takes away throwing, empties NowBulletNum and turns on
        // isStealth; 1.2 s later the small body is shown.
        Ctrl.Danger();
        Assert.True(Ctrl.isStealth);
        Assert.False(Ctrl.isShoot);
        Assert.Equal(0, Pref("NowBulletNum"));
        Host.Run(1.2f);
        Assert.True(Active("Player_Small") && !Active("Player_Big"));
        // A hit while isStealth is still on costs no life; 1 s later it is off, and the next hit
        // takes ReviveMushroom from 3 to 2.
        Ctrl.Danger();
        Assert.Equal(3, Pref("ReviveMushroom"));
        Host.Run(1f);
        Assert.False(Ctrl.isStealth);
        Ctrl.Danger();
        Assert.Equal(2, Pref("ReviveMushroom"));
    }

    [Fact]
    public void DeathAndRestart_ALifeLeftRestartsTheLevel()
    {
        PlayerPrefs.SetInt("ReviveMushroom", 3);
        Play();
        GameObject first = Player;
        // Touching the spikes costs one life at once, 3 to 2; after 1.1 s the scene has reloaded,
        // the old Player is destroyed and a new one is found under the same name.
        Host.Trigger(Player, Spawn("Spikes", Vector3.zero, null, typeof(BoxCollider2D), typeof(KillsOnTouch)));
        Assert.Equal(2, Pref("ReviveMushroom"));
        Host.Run(1.1f);
        Assert.False(first);
        Assert.Equal("World1-1", Scene);
        Assert.True(Player);
    }

    [Fact]
    public void DeathAndRestart_KillColliderAndTimerKillTheLastLifeIntoGameOver()
    {
        PlayerPrefs.SetInt("ReviveMushroom", 2);
        Play();
        // A trigger tagged KillPlayerCollider touching PlayerBox, not the Player root, costs a
        // life: 2 to 1.
        GameObject pit = Spawn("Pit", Vector3.zero, g => g.tag = Tags.KillPlayerCollider, typeof(BoxCollider2D));
        Host.Trigger(N("PlayerBox"), pit);
        Assert.Equal(1, Pref("ReviveMushroom"));
        Host.Run(1.1f);
        // The timer is cut to 2, so running out the clock is the second death; it uses the last
        // life and shows the game-over panel, which stays up instead of restarting.
        GameTimer.instance.Timer = 2;
        Host.Run(2.1f);
        Assert.Equal(0, Pref("ReviveMushroom"));
        Assert.True(Active("GameOverPanel"));
        Host.Run(1.1f);
        Assert.True(Active("GameOverPanel"));
    }

    [Fact]
    public void Checkpoint_RestartPutsThePlayerThereWithItsStarsKeysAndParallax()
    {
        PlayerPrefs.SetInt("ReviveMushroom", 3);
        // The handler runs on every scene load, the restart after Kill included, so the checkpoint
        // and Key1 exist in both copies of the level.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            var point = Scenes.Add<CheckPoint>("CheckPoint");
            point.gameObject.AddComponent<BoxCollider2D>();
            point.transform.position = new Vector3(10, 0, 0);
            // These layer numbers and Bg0_Speed are what the restart passes on to the camera
            // parallax, checked at the end as layer 1's speed of 0.5.
            point.targetRootTransform = point.transform;
            point.BackGround_SkyLayer = 1;
            point.BackGround_0Layer = 2;
            point.Bg0_Speed = 0.5f;
            Scenes.Add<BoxCollider2D>("Key1", N("KeysManager")).gameObject.AddComponent<Key>();
        };
        Play();
        Host.Trigger(Player, N("Star1"));
        Host.Trigger(Player, N("Key1"));
        // Star1 and Key1 are taken before the checkpoint, so after the restart they must stay
        // taken: hidden in the scene, the HUD star white and one key counted.
        Host.Trigger(Player, N("CheckPoint"));
        Assert.True(Game.isGoCheckPoint);
        Assert.Equal(Ctrl.CheckPoint, N("CheckPoint").transform);
        Ctrl.Kill();
        Host.Run(1.1f);
        Host.Frame();
        Assert.Equal(new Vector3(10, 0, 0), Player.transform.position);
        Assert.False(Active("Star1") || Active("Key1"));
        Assert.Equal(Color.white, Colour("HudStar0"));
        Assert.Equal(1, KeysManager.instance.keyNum);
        Assert.True(Active("KeyIcon0"));
        var parallax = C<Com.LuisPedroFonseca.ProCamera2D.ProCamera2DParallax>("Main Camera");
        // The expected root is x 10 + 5 × 16 / 9, about 18.89, with y 5.
        Assert.Equal(new Vector3(10 + 5 * 16f / 9f, 5, 0), parallax.RootPosition);
        Assert.Equal(0.5f, parallax.ParallaxLayers[1].Speed);
    }

    [Fact]
    public void KeysAndDoors_AKeyOpensOneDoor()
    {
        Play();
        // The key is placed under KeysManager, as Key1 is in the checkpoint test.
        GameObject key = Spawn("Key", Vector3.zero, g => g.transform.parent = N("KeysManager").transform, typeof(BoxCollider2D), typeof(Key));
        GameObject Door() => Spawn("Door", Vector3.zero, null, typeof(BoxCollider2D), typeof(Door));
        Host.Trigger(Player, key);
        Assert.Equal(1, KeysManager.instance.keyNum);
        Assert.True(Active("KeyIcon0") && !Active("KeyIcon1"));
        GameObject first = Door(), second = Door();
        // With one key, two doors touched side-on in the same step: only the first opens, the key
        // count falls to 0 and the key icon hides.
        Touch(first, Player, 1, 0);
        Touch(second, Player, 1, 0);
        Host.Frame();
        Assert.False(first);
        Assert.True(second);
        Assert.Equal(0, KeysManager.instance.keyNum);
        Assert.False(Active("KeyIcon0"));
    }

    [Fact]
    public void LevelStars_WonStarsAreHiddenAndTheHudCountsOnFromThem()
    {
        // Star1 is saved as won before load, so the level hides it and the HUD starts with one
        // white star; taking Star2 then lights the second one and makes it the only entry in
        // starList.
        XmlManager.Instance.UpdateXml("World1-1", "Star1", 1);
        Play();
        Assert.False(Active("Star1"));
        Assert.Equal(Color.white, Colour("HudStar0"));
        Assert.NotEqual(Color.white, Colour("HudStar1"));
        Host.Trigger(Player, Spawn("Star2", Vector3.zero, null, typeof(BoxCollider2D), typeof(UnlockLevelStar)));
        Assert.Equal(Color.white, Colour("HudStar1"));
        Assert.Equal(new[] { "Star2" }, UnlockLevelStarManager.Instance.starList);
    }

    [Fact]
    public void PauseResumeBackToMapRestart()
    {
        Play();
        var ui = C<GameUImanager>("GameUI");
        ui.pauseBtnEvent();
        Assert.True(Active("PausePanel"));
        // The timer must not count while paused: after 3 s it still reads 340, and 1.1 s after the
        // panel closes it reads 339.
        Host.Run(3f);
        Assert.Equal("340", C<Text>("TimerText").text);
        ui.Close(N("PausePanel"));
        Host.Run(1.1f);
        Assert.Equal("339", C<Text>("TimerText").text);
        Host.Trigger(Player, N("Star1"));
        PlayerPrefs.SetInt("NowBulletNum", 3);
        // BackToMap goes straight to the map scene and sets NowBulletNum to 0.
        ui.BackToMap();
        Assert.Equal("Level", Scene);
        Assert.Equal(0, Pref("NowBulletNum"));
        Play();
        // With no lives left, IntializeGameData is expected to send the player to the map, reset
        // lives to 3 and leave time running at scale 1.
        PlayerPrefs.SetInt("ReviveMushroom", 0);
        C<GameUImanager>("GameUI").IntializeGameData();
        Assert.Equal("Level", Scene);
        Assert.Equal(3, Pref("ReviveMushroom"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ReviveAfterGameOver_CoinsOrAnAdRestartWithOneLife()
    {
        PlayerPrefs.SetInt("ReviveMushroom", 1);
        PlayerPrefs.SetInt("Coins", 1500);
        Play();
        // With one life left, Kill goes straight to game over.
        Ctrl.Kill();
        Assert.True(Active("GameOverPanel"));
        // Reviving with coins costs 1000, taking 1500 to 500, keeps one life and hides the panel
        // within 0.1 s.
        C<GameUImanager>("GameUI").CostCoinsResurrection();
        Assert.Equal(500, Pref("Coins"));
        Assert.Equal(1, Pref("ReviveMushroom"));
        Host.Run(0.1f);
        Assert.False(Active("GameOverPanel"));
        Ctrl.Kill();
        var ui = C<GameUImanager>("GameUI");
        // WatchADResurrectionSuccess alone does nothing; it revives only after
        // WatchAdsResurrection has been called.
        ui.WatchADResurrectionSuccess();
        Host.Run(0.1f);
        Assert.True(Active("GameOverPanel"));
        ui.WatchAdsResurrection();
        ui.WatchADResurrectionSuccess();
        Host.Run(0.1f);
        Assert.False(Active("GameOverPanel"));
        Assert.Equal(1, Pref("ReviveMushroom"));
    }

    [Fact]
    public void PassALevel_SavesTheRunUnlocksTheNextAndPaysForTheTimeLeft()
    {
        Play();
        Big();
        PlayerPrefs.SetInt("NowBulletNum", 2);
        // Before the flag the player has the large body, 2 axes, Star1 and one coin from the box,
        // so the save records state 3 for this level, Star1 as won, the next level opened at state
        // 1, one star and one coin.
        Host.Trigger(Player, N("Star1"));
        FromBelow(N("CoinBox").transform);
        Host.Trigger(Player, N("Flag"));
        Assert.Equal(3, Level("World1-1").state);
        Assert.Equal(1, Level("World1-1").star1);
        Assert.Equal(1, Level("World1-2").state);
        Assert.Equal(1, Pref("Star"));
        Assert.Equal(1, Pref("Coins"));
        Assert.Equal(3, Game.mamioState);
        Assert.True(Ctrl.isUpdate);
        // The last call recorded through UnityToJava submits a score of 1 with the leaderboard id
        // string.
        Assert.Equal(new object[] { "SubmitScore", "YOUR_LEADERBOARD_ID", 1 }, UnityToJava.Instance.calls.Last());
        Transform stars = N("VectoryPanelStars").transform;
        Assert.True(Active("VectoryPanel") && stars.GetChild(0).gameObject.activeSelf && !stars.GetChild(1).gameObject.activeSelf);
        // After 7 s the time left has counted down to 0 and been paid out: 340 from the timer plus
        // the 1 coin gives 341.
        Host.Run(7f);
        Assert.Equal("0", C<Text>("VectoryPanelTime").text);
        Assert.Equal(341, Pref("Coins"));
        C<VectoryManager>("VectoryPanel").BackToMap();
        Assert.Equal("Level", Scene);
    }
}
