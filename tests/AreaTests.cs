/*
 * Tests for the area scripts: pipes, gates and holes that carry the player elsewhere, the
 * background that tracks the camera, the pushable brick and the lift that patrols once ridden.
 * Each test starts play, spawns a named object with the listed components and a setup callback,
 * then drives key presses, contacts, triggers and timed runs through the host. Between steps it
 * checks flags on the player controller, positions and added or removed components. The transfer
 * tests all send the player to the shared point Far, so each trip is proved by the player standing
 * at (50, 4, 0).
 */
using Com.LuisPedroFonseca.ProCamera2D;
using CreativeSpore.SmartColliders;
using EngineHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Area transfers, background, push brick and one-way trip.</summary>
public class AreaTests : GameTest
{
    /// <summary>
    /// Shared destination for every transfer. It is far from the spawn points, so reaching it can
    /// only come from the transfer.
    /// </summary>
    static readonly Vector3 Far = new Vector3(50, 4, 0);
    /// <summary>
    /// Makes a marker named after the transfer object, places it at Far and returns its transform
    /// for the script to use as its target.
    /// </summary>
    static Transform Exit(GameObject g)
    {
        GameObject exit = Scenes.Make(g.name + "Exit");
        exit.transform.position = Far;
        return exit.transform;
    }

    [Fact]
    public void AreaTransfers_SendNextPosWalksInThenTeleportsUnderTheCurtain()
    {
        Play();
        GameObject pipe = Spawn("Pipe", new Vector3(1, 0, 0), g => g.GetComponent<SendNextPos>().playerTrans = Exit(g), typeof(BoxCollider2D), typeof(SendNextPos));
        // A touch with no key held leaves the player free to move, so the pipe needs the walking
        // input as well as contact.
        Touch(pipe, Player, 1, 0);
        Assert.True(Ctrl.isMove);
        Host.Press(KeyCode.RightArrow);
        Host.Frame();
        // After one frame with the right arrow held, the same touch starts the trip: movement
        // stops, physics simulation is off and the camera follows only the player.
        Touch(pipe, Player, 1, 0);
        Assert.False(Ctrl.isMove || Player.GetComponent<Rigidbody2D>().simulated);
        Assert.True(Ctrl.isUpdate);
        Assert.Equal(new[] { Player.transform }, C<ProCamera2D>("Main Camera").CameraTargets);
        // Timeline from the start of the trip: by 1.6 s updates stop and the pipe has a
        // CurtainManager. By 2.6 s the player and camera are at Far and the curtain is full. By
        // 4.2 s movement and collision are back. By 6.2 s the curtain is empty and the manager is
        // gone.
        Host.Run(1.6f);
        Assert.False(Ctrl.isUpdate);
        Assert.True(pipe.GetComponent<CurtainManager>());
        Host.Run(1f);
        Assert.Equal(Far, Player.transform.position);
        Assert.Equal(Far, N("Main Camera").transform.position);
        Assert.Equal(1f, C<Image>("Curtain").fillAmount);
        Host.Run(1.6f);
        Assert.True(Ctrl.isMove && Player.GetComponent<SmartPlatformCollider>().EnableCollision2D);
        Host.Run(2f);
        Assert.Equal(0f, C<Image>("Curtain").fillAmount);
        Assert.False(pipe.GetComponent<CurtainManager>());
    }

    [Fact]
    public void AreaTransfers_TransferAndDeliveryGates()
    {
        Play();
        GameObject shoot = Spawn("Shoot", Vector3.zero, g => Scenes.Make("GateTip", g, active: false), typeof(Image), typeof(ETCButton));
        GameObject gate = Spawn("Gate", Vector3.zero, g =>
        {
            g.GetComponent<DeliveryNextPos>().PlayerTransform = Exit(g);
            g.GetComponent<DeliveryNextPos>().TransferGateSprite = Scenes.Art("Gate");
            g.GetComponent<DeliveryNextPos>().ShootSprite = Scenes.Art("Shoot");
        }, typeof(BoxCollider2D), typeof(DeliveryNextPos));
        // One frame runs before the triggers so the spawned objects are set up first.
        Host.Frame();
        Ctrl.isShoot = true;
        Host.Trigger(Player, gate);
        // While the player stays in the gate, the shoot button shows the gate sprite and its tip,
        // and shooting is switched off. Leaving restores both.
        Host.Trigger(Player, gate, "Stay");
        Assert.Equal("Gate", shoot.GetComponent<Image>().sprite.name);
        Assert.True(Active("GateTip"));
        Assert.False(Ctrl.isShoot);
        Host.Trigger(Player, gate, "Exit");
        Assert.Equal("Shoot", shoot.GetComponent<Image>().sprite.name);
        Assert.True(Ctrl.isShoot);
        // Pressing F while still inside the gate starts the trip, which ends at Far within 2.1 s
        // and gives movement back.
        Host.Press(KeyCode.F);
        Host.Trigger(Player, gate, "Stay");
        Assert.False(Ctrl.isMove);
        Host.Run(2.1f);
        Assert.Equal(Far, Player.transform.position);
        Assert.True(Ctrl.isMove);

        // Unlike the gate, the hole needs only the enter trigger and no key. The player reaches
        // Far within 1.1 s and can move again by 2.6 s.
        GameObject hole = Spawn("Hole", Vector3.zero, g => g.GetComponent<TransferNextPos>().PlayerTransform = Exit(g), typeof(BoxCollider2D), typeof(TransferNextPos));
        Player.transform.position = Vector3.zero;
        Host.Trigger(Player, hole);
        Assert.False(Ctrl.isMove);
        Host.Run(1.1f);
        Assert.Equal(Far, Player.transform.position);
        Host.Run(1.5f);
        Assert.True(Ctrl.isMove);
    }

    [Fact]
    public void Background_FollowsTheCameraAndFitsTheCanvas()
    {
        Play();
        GameObject bg = Spawn("Background", new Vector3(3, 1, 0), g =>
        {
            var m = g.GetComponent<BackGroundManager>();
            m.startTransform = Scenes.Make("BgStart").transform;
            m.overTransform = Scenes.Make("BgOver").transform;
            m.overTransform.position = new Vector3(100, 0, 0);
            m.bgOverTransform = Scenes.Make("BgEnd").transform;
            m.bgOverTransform.position = new Vector3(60, 0, 0);
        }, typeof(SpriteRenderer), typeof(BackGroundManager), typeof(BgAdaptCamera));
        Player.transform.position = new Vector3(50, 0, 0);
        Host.Frame();
        Host.Frame();
        // Two frames run first. The x is checked to three decimal places, so small float error
        // does not fail the test.
        Assert.Equal(23f, bg.transform.position.x, 3);
        Assert.Equal(new Vector2(16, 9), bg.GetComponent<SpriteRenderer>().size);
    }

    [Fact]
    public void PushBrick_SlidesWhileTheGroundedPlayerPushes()
    {
        Play();
        GameObject brick = Spawn("PushBrick", new Vector3(1, 0, 0), null, typeof(Rigidbody2D), typeof(PushBrick));
        Host.Frame();
        // A contact whose normal points left while the player is not walking leaves the brick at x
        // = 1.
        Touch(brick, Player, -1, 0);
        Assert.Equal(1f, brick.transform.position.x);
        Host.Press(KeyCode.RightArrow);
        Host.Frame();
        Touch(brick, Player, -1, 0);
        // The expected x is one frame's slide at 3.68 units a second over a 1/60 s frame: 1 +
        // 0.0613 ≈ 1.0613, checked to four decimals. The next contact, from above, adds nothing.
        Assert.Equal(1f + 3.68f / 60f, brick.transform.position.x, 4);
        Touch(brick, Player, 0, 1);
        Assert.Equal(1f + 3.68f / 60f, brick.transform.position.x, 4);
        Host.Run(1f);
        // After a second, rotation is the only frozen axis of the brick's body.
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, brick.GetComponent<Rigidbody2D>().constraints);
    }

    [Fact]
    public void OneWayTrip_PatrolStartsWhenThePlayerStepsOn()
    {
        Play();
        GameObject lift = Spawn("Lift", Vector3.zero, g => g.GetComponent<PatrolBehaviour>().Path.AddRange(new[] { Vector3.zero, new Vector3(2, 0, 0) }),
            typeof(BoxCollider2D), typeof(PatrolBehaviour), typeof(OneWayTrip));
        // Before anyone steps on it the lift holds still and its patrol's camera flag reads false.
        Host.Run(1f);
        Assert.Equal(Vector3.zero, lift.transform.position);
        Assert.False(lift.GetComponent<PatrolBehaviour>().isControllInCameraMove);
        Host.Trigger(Player, lift);
        Host.Run(1f);
        // PatrolBehaviour's default speed is 1 unit a second, so one second after the trigger the
        // lift has gone about 1 of the 2 units toward its second point.
        Assert.Equal(1f, lift.transform.position.x, 1);
    }
}
