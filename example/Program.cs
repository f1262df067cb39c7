// The host's part, as the Unity editor and player would do it: builds the scene from the game's scripts, runs
// frames through the stand-in and plays mouse, keys and UI clicks from standard input, one command a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Length in seconds of every frame the commands run. Tests step with it too, so a distance
    /// they expect is speed × 0.02 × frames: 10 units a second over ten frames is 2 units.
    /// </summary>
    public const float dt = 0.02f;
    /// <summary>
    /// The point the scene is laid out around. Make puts objects here unless told otherwise, and
    /// the tests measure positions as offsets from it.
    /// </summary>
    public const float playerX = -99.75687f, playerY = -102.2878f;

    public static void Main()
    {
        // Floats are then parsed and printed with a point as the decimal mark, whatever the
        // machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Build();
        string line;
        // ReadLine gives null at the end of input, which ends the program.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                // A bad command is reported with its line, and the next line is read. Examples are
                // "wait" with no count, which throws IndexOutOfRangeException, or an unknown word.
                // Exceptions thrown inside a script's methods are caught in Host.Call instead and
                // never reach here.
                Console.WriteLine("? " + line + ": " + e.Message);
            }
        }
    }

    public static void Run(string line)
    {
        // A blank or all-space line gives an empty array, so FirstOrDefault is null and the null
        // case does nothing.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (w.FirstOrDefault())
        {
            // Only moves the pointer; no frame runs until a later command.
            case "mouse": Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]), 0); break;
            // Frame clears Input.down when it ends, so each press is seen by exactly the one frame
            // run here. "click 0" becomes "mouse 0", the string GetMouseButtonDown(0) looks for.
            case "click": Input.down.Add("mouse " + w[1]); Host.Frame(dt); break;
            case "key": Input.down.Add(w[1]); Host.Frame(dt); break;
            // A count of zero or less runs no frame.
            case "wait": for (int i = int.Parse(w[1]); i > 0; i--) Host.Frame(dt); break;
            // Calls the method on every component of the object that has it, passing a fourth word
            // as a float and otherwise null. A method taking an int or a long cannot receive the
            // boxed float, so Invoke throws and Host.Call prints the error instead.
            case "press": Find(w[1]).SendMessage(w[2], w.Length > 3 ? Number(w[3]) : (object)null); break;
            // Words from the third on are joined with single spaces, so repeated spaces in the
            // line collapse.
            case "type": Find(w[1]).GetComponent<InputField>().text = string.Join(" ", w.Skip(2)); break;
            // The slider's change event calls SetVolume on its own object.
            case "slide": Find(w[1]).GetComponent<Slider>().value = Number(w[2]); Find(w[1]).SendMessage("SetVolume"); break;
            case "show": Show(); break;
            case null: break;
            default: throw new ArgumentException("unknown command");
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Searches every object, inactive ones and prefabs too. Copies are named with "(Clone)", so a
    /// plain name finds the prefab or the scene object. No match throws InvalidOperationException,
    /// which Main reports.
    /// </summary>
    public static GameObject Find(string name) => Host.objects.First(o => o.name == name);

    static void Show()
    {
        // Inactive objects, prefabs among them, are skipped. An object with a Text prints its
        // text; any other prints its position, z rotation and x scale.
        foreach (GameObject o in Host.objects.Where(o => o.activeInHierarchy))
        {
            Transform t = o.transform;
            Text text = o.GetComponent<Text>();
            Console.WriteLine(text is null
                ? string.Format(CultureInfo.InvariantCulture, "{0} ({1:F2}, {2:F2}) rot {3:F0} scale {4:F2}", o.name, t.position.x, t.position.y, t.rotation.eulerAngles.z, t.localScale.x)
                : o.name + ": " + text.text);
        }
        Console.WriteLine("volume " + Find("Music").GetComponent<AudioSource>().volume.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// A collider is added only for a positive radius, so objects made without one never take part
    /// in contacts.
    /// </summary>
    static GameObject Make(string name, float x = playerX, float y = playerY, string tag = "Untagged", int layer = 0, float radius = 0)
    {
        GameObject o = new GameObject(name) { tag = tag, layer = layer };
        o.transform.position = new Vector3(x, y, 0);
        if (radius > 0)
        {
            o.AddComponent<CircleCollider2D>().radius = radius;
        }
        return o;
    }

    // A prefab is kept inactive; Instantiate makes active copies of it.
    static GameObject Prefab(string name, string tag = "Untagged", int layer = 0, float radius = 0)
    {
        // Prefabs sit at the origin, not at the player's start; Instantiate gives each copy its
        // own position. While inactive they get no Start or Update, touch nothing and are not
        // found by tag.
        GameObject o = Make(name, 0, 0, tag, layer, radius);
        o.SetActive(false);
        return o;
    }

    static Text Label(string name, string text = "", string tag = "Untagged")
    {
        // The label's object sits at the player's start with no collider.
        Text t = Make(name, tag: tag).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// All kinds share the monster tag, layer 9, a 0.5 collider, bullet speed 4 and an n_shoot of
    /// 6. The numbers after the two type strings set damage, speed, HP and mn, in that order.
    /// </summary>
    static folow Monster(string name, string type, string type1, short damage, float speed, float hp, long mn, GameObject bullet, GameObject bar)
    {
        folow f = Prefab(name, "monster", 9, 0.5f).AddComponent<folow>();
        f.type = type;
        f.type1 = type1;
        f.damage = damage;
        f.speed = speed;
        f.HP = hp;
        f.mn = mn;
        f.a1 = bullet;
        f.healthbar = bar;
        f.bullet_speed = 4;
        f.n_shoot = 6;
        return f;
    }

    // The scene: layers 8 player bullet, 9 monster / monster bullet / bomb, 10 player, 14 cannon bullet.
    public static void Build()
    {
        // Empties the objects, pending destroys, contacts and pressed keys first, so each Build
        // starts from nothing.
        Host.Clear();
        GameObject player = Make("Player", tag: "Player", layer: 10, radius: 0.5f);
        // Eight units above the player's start.
        GameObject spawner = Make("Spawner", y: playerY + 8, tag: "spwn");
        GameObject camera = Make("Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        // The camera starts on the player's start, so the screen centre (400, 300) maps to the
        // player until either of them moves.
        newfolow view = camera.AddComponent<newfolow>();
        view.trgt = player;
        view.speed = 20;

        GameObject bar = Prefab("HealthBar");
        bar.AddComponent<healthbar>();
        GameObject bullet = Prefab("Bullet", layer: 8, radius: 0.2f);
        bullet.AddComponent<gogogo>().speed = 10;
        GameObject monsterBullet = Prefab("MonsterBullet", "monster_bullet", 9, 0.2f);
        monsterBullet.AddComponent<monster_gogogo>();
        monsterBullet.AddComponent<collide_player_bullet>();
        GameObject bombPrefab = Prefab("Bomb", "monster_bullet", 9, 0.3f);
        bombPrefab.AddComponent<bomb>();

        spawn sp = spawner.AddComponent<spawn>();
        sp.lvl = 1;
        sp.interval = 1;
        sp.bomb = bombPrefab;
        sp.showMoney = Label("Money");
        sp.showLVL = Label("Level");
        // spawn looks this label up by its tag every frame. FindGameObjectWithTag skips inactive
        // objects, so hiding the label would make that lookup null and spawn.Update would throw
        // each frame.
        Label("Alive", "", "txtLIVE");
        // The zombie is not put in sp.monsters, so waves never spawn it; only the necromancer
        // below raises it.
        folow zombie = Monster("Zombie", "zombie", "follow", 10, 2, 5, 2, monsterBullet, bar);
        folow necro = Monster("Necromancer", "necromancer", "follow", 20, 0.5f, 30, 15, monsterBullet, bar);
        necromancer raiser = necro.gameObject.AddComponent<necromancer>();
        raiser.zombies = new[] { zombie.gameObject };
        raiser.zombieLVL = 1;
        raiser.interval = 3;
        raiser.spw = sp;
        // Random.Range(0, 4) picks among these four with equal chance, since the max is excluded.
        sp.monsters = new[]
        {
            Monster("Go", "go", "follow", 20, 1.5f, 10, 5, monsterBullet, bar).gameObject,
            Monster("Shooter", "shoot", "follow", 10, 1, 15, 8, monsterBullet, bar).gameObject,
            Monster("Runner", "n_shoot", "runner", 15, 1, 20, 10, monsterBullet, bar).gameObject,
            necro.gameObject,
        };

        // Walls: large circles whose edges lie 15 units from the start.
        foreach ((string name, float dx, float dy) in new[] { ("WallTop", 0f, 115f), ("WallBottom", 0f, -115f), ("WallLeft", -115f, 0f), ("WallRight", 115f, 0f) })
        {
            // Each wall's centre is 115 units out with radius 100, so its near edge is 15 from the
            // start. An object at offset (0, 15) with radius 0.2 overlaps the top wall by 0.2.
            Make(name, playerX + dx, playerY + dy, radius: 100).AddComponent<bullet_destroy_collision>();
        }

        controller ct = player.AddComponent<controller>();
        ct.spwn = sp;
        ct.spw = spawner;
        ct.cmr = camera.GetComponent<Camera>();
        ct.HP = ct.maxHP = 100;
        ct.tx_buyhp = Label("HPCost", "COST : 10");
        ct.hpshow = Label("HP");
        // copyTXT is given the HP label to copy from.
        Label("HPCopy").gameObject.AddComponent<copyTXT>().ctrlc = ct.hpshow;
        ct.t1 = Make("Panel1");
        ct.t2 = Make("Panel2");
        // Panel2 alone starts hidden.
        ct.t2.SetActive(false);
        ct.t3 = Make("Panel3");
        ct.t4 = Make("Panel4");
        GameObject close = Make("CloseButton");
        ct.but = close.AddComponent<Button>();
        close.AddComponent<exit>();

        shoot sh = player.AddComponent<shoot>();
        sh.spw = spawner;
        sh.a1 = bullet;
        sh.dmg = 5;
        sh.cost = 10;
        sh.dmg_barel = 3;
        sh.n_barel = 3;
        sh.tx_buydmg = Label("DMGCost", "COST : 10");
        sh.tx_buydmg2 = Label("SpecialDMGCost", "COST : 20");
        sh.tx_buydmg23 = Label("SpecialNCost", "COST : 50");
        sh.showDMG = Label("DMG");
        sh.showBarrelDMG = Label("SpecialDMG");
        sh.showBarrelN = Label("SpecialN");

        // Cannons: each holds a turret against monsters and one against monster bullets.
        GameObject shell = Prefab("CannonShell", layer: 8, radius: 0.2f);
        shell.AddComponent<delo_gogogo>().type = "monster";
        GameObject shell2 = Prefab("CannonShell2", layer: 14, radius: 0.2f);
        shell2.AddComponent<delo_gogogo>().type = "monster_bullet";
        cannon shop = Make("CannonShop").AddComponent<cannon>();
        shop.cannon1 = Make("Cannon1", playerX - 4);
        shop.cannon2 = Make("Cannon2", playerX + 4);
        foreach (GameObject c in new[] { shop.cannon1, shop.cannon2 })
        {
            foreach (string type in new[] { "monster", "monster_bullet" })
            {
                // Each turret starts at its cannon's x and the player's y and is parented to the
                // cannon. The SetActive(false) below therefore stops the turrets too, because
                // activeInHierarchy checks the parents.
                GameObject turret = Make(c.name + "_" + type, c.transform.position.x);
                turret.transform.parent = c.transform;
                delo_shoot d = turret.AddComponent<delo_shoot>();
                d.type = type;
                d.a1 = shell;
                d.a2 = shell2;
                d.dmg = 5;
                d.speed = 8;
            }
            c.SetActive(false);
        }
        // The four cost labels start showing the level each cannon needs.
        shop.cn1_buy_tx = Label("Cannon1Cost", "LVL 35");
        shop.cn1_dmg_tx = Label("Cannon1DMGCost", "LVL 35");
        shop.cn2_buy_tx = Label("Cannon2Cost", "LVL 80");
        shop.cn2_dmg_tx = Label("Cannon2DMGCost", "LVL 80");

        DevCon console = Make("Console").AddComponent<DevCon>();
        console.in1 = Make("ConsoleCommand").AddComponent<InputField>();
        console.in2 = Make("ConsoleAmount").AddComponent<InputField>();
        console.sp = sp;
        console.st = sh;

        GameObject music = Make("Music");
        BackgroundAudio audio = music.AddComponent<BackgroundAudio>();
        audio.audiosource = music.AddComponent<AudioSource>();
        audio.sld = music.AddComponent<Slider>();
        // The volume stays at its default of 1 here; only the slide command sends SetVolume.
        audio.sld.value = 1;
    }
}
