/*
 * Drives the game through the stub engine frame by frame and checks the results of menu use,
 * aiming, firing, pellets, walls, the generator and blade, turrets, chasers, health and scene
 * changes. Each test restarts with Game.Start, usually reaching the level through Level. It then
 * sets Input fields or moves objects and advances time with Engine.Frame or Game.Wait. Engine
 * state is static, so objects that earlier tests kept across loads stay in Engine.objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    const float Frame = Game.FrameTime;

    [Fact]
    public void MenuOpensAndClosesTheCreditsAndPlaysTheLevel()
    {
        Game.Start();
        UI ui = Find<UI>("Menu");
        ui.toCredits();
        Assert.True(ui.creditsScreen.activeSelf && !ui.mainMenuScreen.activeSelf);
        ui.toMenu();
        Assert.True(ui.mainMenuScreen.activeSelf && !ui.creditsScreen.activeSelf);
        ui.Play();
        // The scene change Play asks for is applied at the end of Frame, so one frame passes
        // before the build index reads 1.
        Engine.Frame(Frame);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MusicOutlivesTheSceneLoad()
    {
        Game.Start();
        // Last rather than First is used because Game.Start's Load removes only unkept objects, so
        // music objects from earlier tests can still be listed.
        GameObject music = Engine.objects.Last(o => o.name == "Music");
        Find<UI>("Menu").Play();
        Engine.Frame(Frame);
        Assert.Contains(music, Engine.objects);
    }

    [Fact]
    public void GunAimsAndFiresRepairThenDestroyShotsWithRecoil()
    {
        Level();
        // The stub camera turns screen point (400, 600) into a point 5 units above itself, since
        // (600 - 300) / 60 = 5. The gun should therefore point at 90 degrees.
        Input.mousePosition = new Vector3(400f, 600f);
        Game.Wait(0.5f);
        GrepairGun gun = Find<GrepairGun>("Grepair Gun");
        Assert.Equal(90f, gun.transform.rotation.eulerAngles.z, 3);
        Assert.InRange(Find("Body").transform.rotation.eulerAngles.z, 10f, 80f);
        Assert.Equal(0f, Find("Main Camera").transform.rotation.eulerAngles.z);
        Rigidbody2D player = gun.playerRigidbody;
        Click();
        // Two clicks on consecutive frames yield only one shot. The asserts expect a single repair
        // sound, one camera-shake trigger and a recoil of -5 on y.
        Click();
        Assert.Equal(-5f, player.velocity.y, 3);
        Assert.Equal(new[] { gun.repairShotAudio }, gun.GetComponent<AudioSource>().played);
        Assert.Equal(1f, gun.cameraShakeAnimator.parameters["Shot"]);
        Assert.Equal(gun.cooldownIndicator, gun.pelletIndicator.color);
        Game.Wait(1f);
        Click();
        Assert.Equal(-10f, player.velocity.y, 3);
        Assert.Equal((1, 1), (Count("Repair Pellet(Clone)"), Count("Destroy Pellet(Clone)")));
    }

    [Fact]
    public void PelletFliesAlongTheAimThenSlowsAndFadesOnAHit()
    {
        Level();
        Shoot(400f, 600f, 0f);
        GameObject pellet = Find("Repair Pellet(Clone)");
        Rigidbody2D body = pellet.GetComponent<Rigidbody2D>();
        Engine.Frame(Frame);
        Assert.Equal((0f, 10f), (MathF.Round(body.velocity.x, 3), body.velocity.y));
        // Fifteen frames take the pellet up into the generator at (0, 3). With sizes 0.25 and 1,
        // the boxes overlap once their centres are less than 0.625 apart vertically.
        Game.Wait(0.25f);
        Assert.Equal(2.5f, body.velocity.y, 3);
        Assert.False(pellet.GetComponent<TrailRenderer>().emitting || pellet.GetComponent<BoxCollider2D>().enabled);
        Assert.InRange(pellet.GetComponent<SpriteRenderer>().color.a, 0.5f, 0.99f);
        Game.Wait(1f);
        Assert.DoesNotContain(pellet, Engine.objects);
    }

    [Theory]
    [InlineData(true, true, false, true, "1 wall, -1 broken wall, 1 wall")]
    [InlineData(false, true, false, true, "1 wall, 0 wall, 1 wall")]
    [InlineData(true, false, false, true, "1 wall, -1 broken wall, 0 broken wall")]
    [InlineData(true, true, true, false, "1 wall, -1 broken wall no collider gone, -1 broken wall no collider gone")]
    public void WallBreaksAndMendsAsItsSettingsSay(bool canBeDestroyed, bool canBeRepaired, bool destroyWhenDestroyed, bool collisionWhenDestroyed, string afterRepairDestroyRepair)
    {
        Level();
        Destructable wall = Find<Destructable>("Wall");
        (wall.canBeDestroyed, wall.canBeRepaired, wall.destroyWhenDestroyed, wall.collisionWhenDestroyed) = (canBeDestroyed, canBeRepaired, destroyWhenDestroyed, collisionWhenDestroyed);
        Find("Player").transform.position = wall.transform.position;
        // Three shots go straight down, since (0 - 300) / 60 = -5, alternating repair, destroy and
        // repair. Each entry records health and sprite name, and notes when the collider or the
        // object is gone.
        Assert.Equal(afterRepairDestroyRepair, string.Join(", ", Enumerable.Range(0, 3).Select(shot =>
        {
            Shoot(400f, 0f);
            bool collides = wall.GetComponent<BoxCollider2D>().enabled, stays = Engine.objects.Contains(wall.gameObject);
            return $"{wall.health} {wall.GetComponent<SpriteRenderer>().sprite.name}{(collides ? "" : " no collider")}{(stays ? "" : " gone")}";
        })));
    }

    [Fact]
    public void ChargedGeneratorMovesTheBladeAndPowerLossBringsItBack()
    {
        Level();
        Transform blade = Find("Blade").transform;
        List<AudioClip> played = blade.GetComponent<AudioSource>().played;
        Vector3 origin = blade.position;
        // The shots go up, left, then up. Both up shots are repair shots striking the generator,
        // while the left destroy shot heads away from it, leaving power 2.
        Shoot(400f, 600f);
        Shoot(100f, 300f);
        Shoot(400f, 600f);
        Assert.Equal(2, Find<GeneratorScript>("Generator").power);
        Game.Wait(1.5f);
        Assert.Equal((origin.y + 2f, 2), (blade.position.y, played.Count));
        Shoot(400f, 600f);
        Game.Wait(1.5f);
        Assert.Equal((origin.y, 3), (blade.position.y, played.Count));
    }

    [Fact]
    public void TurretTurnsToThePlayerAndFiresEveryThreeSeconds()
    {
        Level();
        Transform wall = Find("Wall").transform, barrel = Find("Turret Barrel").transform;
        // With the player at the origin, the normalised barrel position is the line from the
        // player through the barrel, which barrel.right must match.
        wall.position = new Vector3(-4f, -1.8f);
        Engine.Frame(Frame);
        Vector2 aim = ((Vector2)barrel.position).normalized;
        Assert.Equal(aim.x, barrel.right.x, 3);
        Assert.Equal(aim.y, barrel.right.y, 3);
        GameObject bullet = Find("Bullet(Clone)");
        Engine.Frame(Frame);
        Assert.Equal(aim.x * -13f, bullet.GetComponent<Rigidbody2D>().velocity.x, 3);
        Game.Wait(1f);
        Assert.DoesNotContain(bullet, Engine.objects);
        wall.position = new Vector3(0f, -8f);
        // Counting from the firing frame, 1 + 60 + 114 = 175 frames (about 2.92 s) bring no new
        // bullet. Then 9 more frames (about 3.07 s) bring one.
        Game.Wait(1.9f);
        Assert.Equal(0, Count("Bullet(Clone)"));
        Game.Wait(0.15f);
        Assert.Equal(1, Count("Bullet(Clone)"));
        Game.Wait(1f);
        Assert.Equal(0, Count("Bullet(Clone)"));
    }

    [Theory]
    [InlineData(270f, -13f, 0f)]
    [InlineData(0f, 0f, 13f)]
    [InlineData(89.9999f, 0f, -13f)]
    [InlineData(180f, 13f, 0f)]
    public void StaticTurretFiresEveryTwoAndFiveEighthsSecondsWhereItsPivotPoints(float angle, float x, float y)
    {
        Level();
        var pivot = new GameObject("Second Pivot");
        pivot.transform.rotation = Quaternion.Euler(0f, 0f, angle);
        Find<EnemyStaticTurret>("Static Turret").rotationPivot = pivot;
        Engine.Frame(Frame);
        Rigidbody2D bullet = Find<Rigidbody2D>("Static Bullet(Clone)");
        Engine.Frame(Frame);
        Assert.Equal((x, y), (bullet.velocity.x, bullet.velocity.y));
        // With the extra frame, 154 frames put the clock at about 2.57 s after the first shot, and
        // 6 more put it at about 2.67 s, either side of 2.625.
        Game.Wait(2.55f);
        Assert.Equal(1, Count("Static Bullet(Clone)"));
        Game.Wait(0.1f);
        Assert.Equal(2, Count("Static Bullet(Clone)"));
    }

    [Fact]
    public void ChasersCloseInOnlyWhenThePlayerIsNear()
    {
        Level();
        Transform chaser = Find("Chaser").transform, grounded = Find("Grounded Chaser").transform, player = Find("Player").transform;
        Game.Wait(0.5f);
        Assert.Equal((0f, 16f, -5.5f), (chaser.position.x, chaser.position.y, grounded.position.x));
        player.position = new Vector3(0f, 11f);
        player.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0.5f);
        Game.Wait(0.25f);
        // Over 15 frames each chaser covers 2 units toward the player, 8 units per second, and the
        // grounded one keeps its height.
        Assert.Equal((0f, 14f, -3.5f, 12f), (chaser.position.x, MathF.Round(chaser.position.y, 3), MathF.Round(grounded.position.x, 3), grounded.position.y));
        Assert.Equal(0.5f, grounded.GetComponent<Animator>().parameters["Velocity"]);
    }

    [Fact]
    public void HitsCostHeartsPushThePlayerAndShakeTheCamera()
    {
        Level();
        LevelController controller = Find<LevelController>("Player");
        Rigidbody2D player = controller.GetComponent<Rigidbody2D>();
        Healthbar bar = Find<Healthbar>("Healthbar");
        Engine.Frame(Frame);
        var hearts = new List<Sprite> { bar.GetComponent<SpriteRenderer>().sprite };
        Game.Wait(1f);
        Assert.Equal(3.25f, player.velocity.magnitude, 3);
        hearts.Add(bar.GetComponent<SpriteRenderer>().sprite);
        foreach (string chaser in new[] { "Chaser", "Grounded Chaser" })
        {
            Find(chaser).transform.position = player.transform.position;
            Find<Rigidbody2D>(chaser).velocity = new Vector2(4f, 0f);
            // Each chaser is placed on the player and given velocity, then gets two frames to land
            // its hit, after which the player moves at (1, 0).
            Game.Wait(2 * Frame);
            Assert.Equal((1f, 0f), (player.velocity.x, player.velocity.y));
            hearts.Add(bar.GetComponent<SpriteRenderer>().sprite);
        }
        Assert.Equal(new[] { bar.threeHearts, bar.twoHearts, bar.oneHeart, bar.zeroHearts }, hearts);
        // The stub's SetTrigger counts its calls, so 3 means one camera shake per hit.
        Assert.Equal(3f, controller.cameraShake.parameters["Shot"]);
    }

    [Fact]
    public void GoalLoadsTheNextSceneAndTheLastHeartReloadsTheLevel()
    {
        Level();
        Find<LevelController>("Player").health = 1;
        Find("Chaser").transform.position = default;
        // With one heart left, a chaser at the player takes the last heart. Within 63 frames the
        // level has been reloaded, so a new player has full health.
        Game.Wait(1.05f);
        Assert.Equal((1, 3), (SceneManager.GetActiveScene().buildIndex, Find<LevelController>("Player").health));
        Find("Player").transform.position = Find("Goal").transform.position;
        Engine.Frame(Frame);
        Assert.Equal(1f, Find<Animator>("Transition Circle").parameters["End"]);
        Game.Wait(0.95f);
        // 57 frames after reaching the goal the level is still loaded, and 3 more switch to the
        // menu at index 0.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Game.Wait(0.05f);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    static T Find<T>(string name) => Find(name).GetComponent<T>();

    static void Level()
    {
        Game.Start();
        Find<UI>("Menu").Play();
        Engine.Frame(Frame);
    }

    static void Click()
    {
        // Frame clears mouseButtonUp at its end, so each call is one click lasting one frame.
        Input.mouseButtonUp = true;
        Engine.Frame(Frame);
    }

    /// <summary>
    /// Resets the player to the origin at rest, so aim depends only on the screen point. One frame
    /// lets the gun aim before the click frame, then the method waits, a second by default.
    /// </summary>
    static void Shoot(float screenX, float screenY, float wait = 1f)
    {
        Transform player = Find("Player").transform;
        player.position = default;
        player.GetComponent<Rigidbody2D>().velocity = default;
        Input.mousePosition = new Vector3(screenX, screenY);
        Engine.Frame(Frame);
        Click();
        Game.Wait(wait);
    }

    static int Count(string name) => Engine.objects.Count(o => o.name == name);
}
