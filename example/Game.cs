/*
 * Builds the game's two scenes in code, a menu and a level, registers them as the engine's scene
 * list and loads the menu. Menu and Level assemble objects from small factories. Make places a
 * named object with an optional sprite and parent, Body adds a rigidbody and box collider on a
 * layer, Prefab and Pellet build inactive templates, and Breakable attaches a Destructable. Script
 * fields are wired by hand, so an object and its component must exist before a field points at
 * them.
 */
using UnityEngine;

public static class Game
{
    /// <summary>
    /// Fixed step of one sixtieth of a second, used by Wait and as the program's default step per
    /// command.
    /// </summary>
    public const float FrameTime = 1f / 60f;

    public static void Start()
    {
        // The array position is the build index, so Menu is 0 and Level is 1. Load(0) builds the
        // menu at once.
        Engine.scenes = new Action[] { Menu, Level };
        Engine.Load(0);
    }

    public static void Wait(float seconds)
    {
        // Seconds become a whole number of frames, rounded to nearest: 0.5 gives 30 frames and
        // 0.01 gives 1. Anything under about 0.0083, or negative, gives none.
        for (int frame = 0; frame < MathF.Round(seconds / FrameTime); frame++)
        {
            Engine.Frame(FrameTime);
        }
    }

    static void Menu()
    {
        UI ui = Make("Menu").AddComponent<UI>();
        ui.mainMenuScreen = Make("Main Menu Screen", 0f, 0f, "main menu");
        ui.creditsScreen = Make("Credits Screen", 0f, 0f, "credits");
        ui.creditsScreen.SetActive(false);
        GameObject music = Make("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<DontDestroyOnLoad>();
    }

    static void Level()
    {
        GameObject player = Body("Player", 0f, 0f, "player", 8);
        player.tag = "Player";
        LevelController controller = player.AddComponent<LevelController>();
        controller.health = 3;
        controller.levelID = 1;
        controller.transitionCircle = Make("Transition Circle").AddComponent<Animator>();

        // Body and gun hang from the player and the camera hangs from the body, so they move with
        // it. Make keeps the given coordinates as world positions.
        GameObject body = Make("Body", 0f, 0f, "body", player);
        GameObject gun = Make("Grepair Gun", 0f, 0f, "gun", player);
        body.AddComponent<BodyRotation>().gun = gun.transform;
        GameObject camera = Make("Main Camera", 0f, 0f, null, body);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<KeepCameraRotatedLikeThat>();
        // This one Animator is also given to the gun below, so shots and hits both update the same
        // parameters.
        controller.cameraShake = camera.AddComponent<Animator>();

        gun.AddComponent<AudioSource>();
        GrepairGun grepairGun = gun.AddComponent<GrepairGun>();
        grepairGun.playerRigidbody = player.GetComponent<Rigidbody2D>();
        grepairGun.playerAnimator = player.AddComponent<Animator>();
        grepairGun.barrelEnd = Make("Barrel End", 0.8f, 0f, null, gun).transform;
        // The gun's own sprite renderer from Make serves as the indicator; a test expects its
        // colour to equal cooldownIndicator after a shot.
        grepairGun.pelletIndicator = gun.GetComponent<SpriteRenderer>();
        grepairGun.cameraShakeAnimator = controller.cameraShake;
        grepairGun.repairShotAudio = new AudioClip { name = "repair shot" };
        grepairGun.destroyShotAudio = new AudioClip { name = "destroy shot" };
        grepairGun.repairIndicator = new Color(0f, 1f, 0f);
        grepairGun.destroyIndicator = new Color(1f, 0f, 0f);
        grepairGun.cooldownIndicator = new Color(0.5f, 0.5f, 0.5f);
        // The templates are built after the indicator colours are set, so each trail starts with
        // the matching colour; Color is a struct, so the value is copied.
        grepairGun.repairShot = Pellet("Repair Pellet", true, grepairGun.repairIndicator);
        grepairGun.destroyShot = Pellet("Destroy Pellet", false, grepairGun.destroyIndicator);

        GameObject wall = Make("Wall", 0f, -8f, "wall");
        wall.tag = "Wall";
        Destructable wallState = Breakable(wall);
        wallState.canBeRepaired = true;
        wallState.collisionWhenDestroyed = true;
        // Breakable added the only BoxCollider2D, so it can be resized only after that call; the
        // wall becomes 3 units wide and 1 high.
        wall.GetComponent<BoxCollider2D>().size = new Vector2(3f, 1f);

        GameObject generator = Make("Generator", 0f, 3f, "generator");
        Breakable(generator).maxHealth = 3;
        generator.AddComponent<Animator>();
        GameObject blade = Make("Blade", -3f, 3f, "blade");
        blade.AddComponent<Animator>();
        blade.AddComponent<AudioSource>().clip = new AudioClip { name = "blade" };
        MovingPart movingPart = blade.AddComponent<MovingPart>();
        movingPart.relativeMove = new Vector2(0f, 2f);
        movingPart.powerSource = generator.AddComponent<GeneratorScript>();

        EnemyTurret turret = Make("Turret", -9f, -4f, "turret").AddComponent<EnemyTurret>();
        turret.movingPart = Make("Turret Barrel", -9f, -4f, "turret barrel", turret.gameObject);
        turret.endOfBarrell = Make("Turret Barrel End", -9.8f, -4f, null, turret.movingPart);
        turret.bullet = Prefab<Bullet>("Bullet", 11);

        GameObject staticTurret = Make("Static Turret", 9f, 12f, "static turret");
        staticTurret.tag = "Static Turret";
        EnemyStaticTurret staticGun = staticTurret.AddComponent<EnemyStaticTurret>();
        staticGun.rotationPivot = Make("Rotation Pivot", 9f, 12f, null, staticTurret);
        staticGun.rotationPivot.tag = "RotationPivot";
        staticGun.rotationPivot.transform.rotation = Quaternion.Euler(0f, 0f, 270f);
        staticGun.endOfBarrell = Make("Static Turret Barrel End", 8.2f, 12f, null, staticGun.rotationPivot);
        staticGun.bullet = Prefab<BulletStatic>("Static Bullet", 11);

        // Body leaves isTrigger false, so a chaser meeting the player's solid collider raises
        // collision events, not trigger events.
        Body("Chaser", 0f, 16f, "chaser", 11).AddComponent<EnemyFollow>();
        GameObject groundedChaser = Body("Grounded Chaser", -5.5f, 12f, "grounded chaser", 11);
        groundedChaser.AddComponent<Animator>();
        groundedChaser.AddComponent<EnemyGroundedFollow>();

        Healthbar healthbar = Make("Healthbar", -5f, 4f, "three hearts", camera).AddComponent<Healthbar>();
        healthbar.player = controller;
        healthbar.threeHearts = healthbar.GetComponent<SpriteRenderer>().sprite;
        healthbar.twoHearts = Art("two hearts");
        healthbar.oneHeart = Art("one heart");
        healthbar.zeroHearts = Art("zero hearts");

        GameObject goal = Make("Goal", -12f, 0f, "goal");
        goal.layer = 12;
        goal.AddComponent<BoxCollider2D>().isTrigger = true;
    }

    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// Position is set before the parent, and the parent setter keeps world position, so x and y
    /// are world coordinates for children too. A null sprite name adds no SpriteRenderer.
    /// </summary>
    static GameObject Make(string name, float x = 0f, float y = 0f, string sprite = null, GameObject parent = null)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y);
        made.transform.parent = parent?.transform;
        if (sprite != null)
        {
            made.AddComponent<SpriteRenderer>().sprite = Art(sprite);
        }
        return made;
    }

    static GameObject Body(string name, float x, float y, string sprite, int layer)
    {
        GameObject made = Make(name, x, y, sprite);
        made.layer = layer;
        made.AddComponent<Rigidbody2D>();
        made.AddComponent<BoxCollider2D>();
        return made;
    }

    /// <summary>
    /// The sprite name is the lower-cased object name, so "Static Bullet" uses "static bullet".
    /// Only layer 11 gives a trigger collider. The template stays inactive, so frames skip it until
    /// Instantiate copies it.
    /// </summary>
    static GameObject Prefab<T>(string name, int layer) where T : MonoBehaviour, new()
    {
        GameObject prefab = Body(name, 0f, 0f, name.ToLower(), layer);
        prefab.AddComponent<T>();
        BoxCollider2D collider = prefab.GetComponent<BoxCollider2D>();
        collider.size = new Vector2(0.25f, 0.25f);
        collider.isTrigger = layer == 11;
        prefab.SetActive(false);
        return prefab;
    }

    static GameObject Pellet(string name, bool isRepair, Color trail)
    {
        GameObject pellet = Prefab<RepairPellet>(name, 9);
        pellet.GetComponent<RepairPellet>().isRepair = isRepair;
        pellet.AddComponent<TrailRenderer>().startColor = trail;
        return pellet;
    }

    /// <summary>
    /// The target must already have a SpriteRenderer with a sprite. The broken sprite adds a
    /// prefix, so "wall" gives "broken wall", which the wall test expects.
    /// </summary>
    static Destructable Breakable(GameObject target)
    {
        target.AddComponent<BoxCollider2D>();
        Destructable state = target.AddComponent<Destructable>();
        state.repairedSprite = target.GetComponent<SpriteRenderer>().sprite;
        state.destroyedSprite = Art("broken " + state.repairedSprite.name);
        return state;
    }
}
