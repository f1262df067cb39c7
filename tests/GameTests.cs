// One short test a job: the game's scripts in the example's scene, frames run by the stand-in, input fed as the
// example's commands.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    readonly GameObject player;
    readonly controller ct;
    readonly shoot sh;
    readonly spawn sp;

    public GameTests()
    {
        // xUnit makes a new GameTests for each test, so every test rebuilds the static scene from
        // nothing.
        Program.Build();
        // Seeded after Build, so spawn positions and picks come out the same on every run.
        Random.InitState(7);
        player = Program.Find("Player");
        ct = player.GetComponent<controller>();
        sh = player.GetComponent<shoot>();
        sp = Program.Find("Spawner").GetComponent<spawn>();
    }

    static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    static bool WaitFor(System.Func<bool> done, int frames)
    {
        // Runs at most the given number of frames and stops as soon as done holds. The final check
        // makes a timeout return false, which the tests assert against.
        for (; frames > 0 && !done(); frames--) Host.Frame(Program.dt);
        return done();
    }

    /// <summary>
    /// Host.objects holds inactive objects too, so a plain name here also finds the prefab, while
    /// "(Clone)" names only copies. Tagged sees only active objects, which leaves prefabs out.
    /// </summary>
    static GameObject[] Named(string name) => Host.objects.Where(o => o.name == name).ToArray();
    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
    static string TextOf(string name) => Program.Find(name).GetComponent<Text>().text;
    // Offsets from the player's start.
    static float X(Component c) => c.transform.position.x - Program.playerX;
    static float Y(Component c) => c.transform.position.y - Program.playerY;

    /// <summary>
    /// Copies are active and are named with "(Clone)". Each is placed at an offset from the
    /// player's start, with no rotation.
    /// </summary>
    static GameObject Put(string prefab, float dx, float dy) =>
        Object.Instantiate(Program.Find(prefab), new Vector3(Program.playerX + dx, Program.playerY + dy, 0), Quaternion.identity);

    static gogogo Bullet(float dx, float dy, float dmg)
    {
        gogogo b = Put("Bullet", dx, dy).GetComponent<gogogo>();
        // Speed 0 keeps the bullet where it is put, so it touches only what sits there.
        b.speed = 0;
        b.dmg = dmg;
        return b;
    }

    static monster_gogogo MonsterBullet(float dx, float dy, float dmg)
    {
        monster_gogogo b = Put("MonsterBullet", dx, dy).GetComponent<monster_gogogo>();
        b.dmg = dmg;
        return b;
    }

    static folow Still(string monster, float dx, float dy)
    {
        folow f = Put(monster, dx, dy).GetComponent<folow>();
        // Speed 0 keeps the monster in place.
        f.speed = 0;
        return f;
    }

    [Fact]
    public void PlayerTurnsToTheMouse()
    {
        // The camera sits on the player's start. (280, 420) is therefore (280 − 400) / 60 = −2 and
        // (420 − 300) / 60 = 2 units off: up and left at 45°, whose unit vector is (−0.707,
        // 0.707).
        Run("mouse 280 420", "wait 1");
        Assert.Equal(-0.707f, player.transform.up.x, 2);
        Assert.Equal(0.707f, player.transform.up.y, 2);
    }

    [Fact]
    public void LeftClickFiresOneBulletTowardTheMouseAtMostEvery0_1s()
    {
        // Six frames are 0.12 s, past the 0.1 s gap. The second click falls 0.02 s after the first
        // and fires nothing. The mouse is (520 − 400) / 60 = 2 units to the right.
        Run("wait 6", "mouse 520 300", "click 0", "click 0", "wait 9");
        gogogo b = Assert.Single(Named("Bullet(Clone)")).GetComponent<gogogo>();
        Assert.Equal(5, b.dmg);
        // The bullet made in the first click's frame moves from the next frame on. The second
        // click plus nine waits give ten 0.02 s steps at speed 10, which make the 2 units.
        Assert.Equal(2, X(b), 2);
        Assert.Equal(0, Y(b), 2);
    }

    [Fact]
    public void SpecialShotFiresAnEvenSpreadOnceIn3s()
    {
        // (400, 420) is straight above the player. Ten frames are 0.2 s, so this right click comes
        // before the special shot is ready.
        Run("mouse 400 420", "wait 10", "click 1");
        Assert.Empty(Named("Bullet(Clone)"));
        // 150 frames are 3 s; of the two clicks only the first fires.
        Run("wait 150", "click 1", "click 1");
        GameObject[] spread = Named("Bullet(Clone)");
        Assert.All(spread, b => Assert.Equal(3, b.GetComponent<gogogo>().dmg));
        // The rotations are sorted, so the order of the copies in Host.objects does not matter.
        Assert.Equal(new[] { 60.0, 120, 180 }, spread.Select(b => System.Math.Round(b.transform.rotation.eulerAngles.z)).OrderBy(z => z));
        sh.BarelShot();
        Assert.Equal(3, Named("Bullet(Clone)").Length);
        // Three more seconds at speed 10 carry the bullets 30 units, past the walls 15 units out,
        // which remove them. The shot is then ready again.
        Run("wait 150");
        Assert.Empty(Named("Bullet(Clone)"));
        sh.BarelShot();
        Assert.Equal(3, Named("Bullet(Clone)").Length);
    }

    [Fact]
    public void BulletSpeedRaisesTheSpeedOfNewBullets()
    {
        Run("press Player bullet_speed 5", "wait 6", "mouse 520 300", "click 0", "wait 1");
        // One frame of flight: 0.3 units in 0.02 s is 15 units a second.
        Assert.Equal(0.3f, X(Assert.Single(Named("Bullet(Clone)")).transform), 3);
    }

    [Fact]
    public void ShopTakesMoneyAndRaisesStatAndCost()
    {
        string[] buy = { "press Player dmg_plus 1", "press Player dmgn_plus 1", "press Player n_plus 1", "press Player hp_plus 5" };
        // With no money, this first round of purchases changes nothing.
        Run(buy);
        Assert.Equal((5f, 3f, 3, 100f), (sh.dmg, sh.dmg_barel, sh.n_barel, ct.maxHP));
        sp.money = 1000;
        Run(buy);
        Assert.Equal((6f, 4f, 4, 107f, 107f), (sh.dmg, sh.dmg_barel, sh.n_barel, ct.maxHP, ct.HP));
        // Each purchase takes the price its label showed before: 10, 20, 50 and 10.
        Assert.Equal(1000 - 10 - 20 - 50 - 10, sp.money);
        Assert.Equal(new[] { "COST : 22", "COST : 47", "COST : 325", "COST : 20" },
            new[] { "DMGCost", "SpecialDMGCost", "SpecialNCost", "HPCost" }.Select(TextOf));
    }

    [Fact]
    public void WaveSpawnsLvlMonstersAndABombAndLevelsUpOnlyWhenWon()
    {
        sp.lvl = 2;
        // The first monster and the bomb come in the very first frame.
        Run("press Spawner startround", "wait 1");
        Assert.Single(Tagged("monster"));
        Assert.Single(Named("Bomb(Clone)"));
        // 50 frames are 1 s, the spawn interval. The second startround is ignored because the wave
        // is still in battle.
        Run("wait 50", "press Spawner startround", "wait 50");
        Assert.Equal(2, Tagged("monster").Length);
        Assert.Equal((2, false, "Alive : 2"), (sp.live_monsters, sp.roundrunning, TextOf("Alive")));
        // Killing both empties live_monsters, which lets spawn's Update end the battle and raise
        // lvl.
        foreach (GameObject m in Tagged("monster")) m.GetComponent<folow>().HP = 0;
        Run("wait 2");
        Assert.Equal((3, false, "LVL : 3"), (sp.lvl, sp.inbattle, TextOf("Level")));
        Assert.Empty(Named("Bomb(Clone)"));

        Run("press Spawner startround", "wait 1");
        // A lost wave: the level stays 3 and the wave's monsters are gone.
        ct.HP = 0;
        Run("wait 60");
        Assert.Equal(3, sp.lvl);
        Assert.Empty(Tagged("monster"));
    }

    [Fact]
    public void HealthBarFollowsItsMonsterAndShrinksWithHP()
    {
        // Go has 10 HP, so setting 5 HP scales the bar to 0.5.
        folow m = Put("Go", 3, 5).GetComponent<folow>();
        // The bar is made when the monster starts and is placed by its own Update a frame later.
        Run("wait 2");
        GameObject bar = Assert.Single(Named("HealthBar(Clone)"));
        Assert.Equal(X(m), X(bar.transform), 3);
        Assert.True(Y(bar.transform) > Y(m));
        m.HP = 5;
        Run("wait 1");
        Assert.Equal(0.5f, bar.transform.localScale.x, 3);
        m.HP = 0;
        // One frame lets the monster's destroy take effect at frame end. The next lets the bar's
        // Update find its target equal to null and destroy itself.
        Run("wait 2");
        Assert.True(bar == null);
    }

    [Fact]
    public void FKeyClosesPanelsOneThreeFourAndShowsTwo()
    {
        Run("key f");
        Assert.Equal(new[] { false, true, false, false }, new[] { "Panel1", "Panel2", "Panel3", "Panel4" }.Select(p => Program.Find(p).activeSelf));
    }

    [Fact]
    public void FollowerChasesThePlayerAndRunnerMovesDown()
    {
        folow go = Put("Go", 0, 5).GetComponent<folow>(), runner = Put("Runner", 3, 5).GetComponent<folow>();
        // Ten frames at speed 1.5 move Go 0.3 toward the player, from 5 to 4.7. Runner, at speed
        // 1, goes 0.2 straight down and keeps its x at 3.
        Run("wait 10");
        Assert.Equal((0f, 4.7f), (X(go), Y(go)), new Near());
        Assert.Equal((3f, 4.8f), (X(runner), Y(runner)), new Near());
    }

    [Fact]
    public void ShootersFireMonsterBulletsAtThePlayer()
    {
        Still("Shooter", 0, 4);
        // The wait is capped at 200 frames, 4 s.
        Assert.True(WaitFor(() => Named("MonsterBullet(Clone)").Any(), 200));
        monster_gogogo b = Named("MonsterBullet(Clone)")[0].GetComponent<monster_gogogo>();
        float y = Y(b);
        Run("wait 5");
        Assert.Equal((10f, 4f), (b.dmg, b.speed));
        // Five frames at the monster bullet speed of 4 cover 4 × 0.1 = 0.4 units toward the player
        // below.
        Assert.InRange(y - Y(b), 0.35f, 0.41f);
        Assert.InRange(X(b), -0.1f, 0.1f);
    }

    [Fact]
    public void NShootFiresNShootBulletsAtOnce()
    {
        Still("Runner", 0, 4);
        Assert.True(WaitFor(() => Named("MonsterBullet(Clone)").Any(), 130));
        // One distinct rotation per bullet of the n_shoot 6.
        Assert.Equal(6, Named("MonsterBullet(Clone)").Select(b => System.Math.Round(b.transform.rotation.eulerAngles.z)).Distinct().Count());
    }

    [Fact]
    public void PlayerBulletsHurtMonstersAndADeathPays()
    {
        folow m = Still("Go", 3, 3);
        gogogo b = Bullet(3, 3, 4);
        // Counted as alive, so its death can bring live_monsters to 0.
        sp.live_monsters = 1;
        Run("wait 1");
        // Go's 10 HP less the bullet's 4.
        Assert.Equal(6, m.HP);
        Assert.True(b == null);
        Bullet(3, 3, 6);
        Run("wait 2");
        Assert.True(m == null);
        // Go's mn of 5 is paid.
        Assert.Equal((5L, 0, "Alive : 0"), (sp.money, sp.live_monsters, TextOf("Alive")));
    }

    [Fact]
    public void TouchingThePlayerHurtsByTypeAndJumpsBack()
    {
        sp.live_monsters = 1;
        folow go = Put("Go", 0, 0).GetComponent<folow>();
        Run("wait 1");
        // Go's damage of 20 is taken from 100.
        Assert.Equal(80, ct.HP);
        // 5 to 10 is the spawner's 8 plus the −3 to 2 y offsets that spawn's near gives.
        Assert.InRange(Y(go), 5, 10);
        Put("Shooter", 0, 0);
        Run("wait 1");
        Assert.Equal(79, ct.HP);
        folow zombie = Put("Zombie", 0, 0).GetComponent<folow>();
        Run("wait 1");
        Assert.Equal(79, ct.HP);
        Assert.Equal(0, Y(zombie), 3);
    }

    [Fact]
    public void MonsterBulletsHitThePlayerAndTradeDamageWithPlayerBullets()
    {
        sp.live_monsters = 1;
        MonsterBullet(0, 0, 5);
        Run("wait 1");
        // monster_gogogo and controller each take the bullet's dmg.
        Assert.Equal(90, ct.HP);
        Assert.Empty(Tagged("monster_bullet"));

        monster_gogogo mb = MonsterBullet(3, 3, 10);
        gogogo pb = Bullet(3, 3, 4);
        Run("wait 1");
        // 10 less the player bullet's 4; the weaker player bullet is gone.
        Assert.Equal(6, mb.dmg);
        Assert.True(pb == null);
        pb = Bullet(3, 3, 8);
        Run("wait 1");
        // 8 against the remaining 6 leaves the player bullet at 2 and removes the monster bullet.
        Assert.True(mb == null);
        Assert.Equal(2, pb.dmg);
        // 8 against 4 leaves 4, and the monster bullet goes on.
        mb = MonsterBullet(-3, 3, 8);
        pb = Bullet(-3, 3, 4);
        Run("wait 1");
        Assert.True(mb != null && mb.dmg == 4 && pb == null);
    }

    [Fact]
    public void FireAndCannonBulletsRemoveMonsterBullets()
    {
        monster_gogogo a = MonsterBullet(3, 3, 10), b = MonsterBullet(-3, 3, 10);
        // A plain object on layer 12 with the default 0.5 collider, set on the first monster
        // bullet.
        GameObject fire = new GameObject("Fire") { layer = 12 };
        fire.AddComponent<CircleCollider2D>();
        fire.transform.position = a.transform.position;
        delo_gogogo shell = Put("CannonShell2", -3, 3).GetComponent<delo_gogogo>();
        shell.dmg = 14;
        Run("wait 1");
        Assert.True(a == null && b == null);
        // 14 against 10 leaves the shell at 4, and it flies on.
        Assert.True(shell != null && shell.dmg == 4);
    }

    [Fact]
    public void BombChasesThePlayerTradesDamageHurtsAndLeaves()
    {
        sp.live_monsters = 1;
        bomb bm = Put("Bomb", 0, 4).GetComponent<bomb>();
        Run("wait 10");
        // Ten frames moved it 0.4, which is 2 units a second.
        Assert.Equal((0f, 3.6f), (X(bm), Y(bm)), new Near());
        gogogo b = Bullet(0, Y(bm), 5);
        Run("wait 1");
        Assert.Equal(5, bm.dmg);
        Assert.True(b == null && bm != null);
        bm.transform.position = player.transform.position;
        Run("wait 1");
        // The bomb's remaining 5 is taken from the player's 100.
        Assert.Equal(95, ct.HP);
        Assert.True(bm == null);
        bm = Put("Bomb", 0, 4).GetComponent<bomb>();
        // With no monster alive, the bomb leaves on its own within two frames.
        sp.live_monsters = 0;
        Run("wait 2");
        Assert.True(bm == null);
    }

    [Fact]
    public void NecromancerRaisesCountedZombies()
    {
        folow n = Still("Necromancer", 0, 5);
        // With a 0.1 s interval, six frames (0.12 s) raise one zombie.
        n.GetComponent<necromancer>().interval = 0.1f;
        Run("wait 6");
        // The zombie appears 2 below the necromancer, which stands at 5.
        Assert.Equal(3, Y(Assert.Single(Named("Zombie(Clone)")).transform), 3);
        // The raised zombie is counted: live_monsters goes from 0 to 1.
        Assert.Equal(1, sp.live_monsters);
    }

    [Fact]
    public void PlayerDeathResetsTheRoundAndNoMonstersHeals()
    {
        sp.lvl = 3;
        Run("press Spawner startround", "wait 1");
        MonsterBullet(5, 5, 1);
        // Moved off the start, to check that death puts it back.
        player.transform.position = new Vector3(Program.playerX + 2, Program.playerY + 2, 0);
        ct.HP = 0;
        Run("wait 2");
        Assert.Equal((false, false, 100f), (sp.roundrunning, sp.inbattle, ct.HP));
        Assert.Empty(Tagged("monster"));
        Assert.Empty(Tagged("monster_bullet"));
        Assert.Equal((0f, 0f), (X(player.transform), Y(player.transform)), new Near());

        // While a monster lives, HP stays at 50 and the label shows it; with none alive, HP is
        // back to 100 after one frame.
        sp.live_monsters = 1;
        ct.HP = 50;
        Run("wait 1");
        Assert.Equal((50f, "HP : 50"), (ct.HP, TextOf("HP")));
        sp.live_monsters = 0;
        Run("wait 1");
        Assert.Equal(100, ct.HP);
    }

    [Fact]
    public void CannonPricesPurchasesAndUpgradesFollowLevelAndMoney()
    {
        cannon shop = Program.Find("CannonShop").GetComponent<cannon>();
        sp.lvl = 34;
        sp.money = 10000;
        // Level 34 is below the 35 the label asks for, so the purchase fails despite the money.
        Run("wait 1", "press CannonShop kupitdelo1");
        Assert.Equal((false, "LVL 35"), (shop.cannon1.activeSelf, TextOf("Cannon1Cost")));
        sp.lvl = 35;
        Run("wait 1");
        Assert.Equal(("3000", "20", "LVL 80"), (TextOf("Cannon1Cost"), TextOf("Cannon1DMGCost"), TextOf("Cannon2Cost")));
        sp.lvl = 80;
        Run("wait 1");
        Assert.Equal(("5000", "5000"), (TextOf("Cannon2Cost"), TextOf("Cannon2DMGCost")));
        sp.money = 4999;
        Run("press CannonShop kupitdelo2");
        Assert.False(shop.cannon2.activeSelf);

        // Exactly the four prices shown, so the money ends at 0.
        sp.money = 3000 + 5000 + 20 + 5000;
        Run("press CannonShop kupitdelo1", "press CannonShop kupitdelo2", "press CannonShop deloplus 1", "press CannonShop deloplus 5");
        Assert.Equal((true, true, false, 0L), (shop.cannon1.activeSelf, shop.cannon2.activeSelf, shop.gameObject.activeSelf, sp.money));
        Assert.Equal((6f, 10f), (Program.Find("Cannon1_monster").GetComponent<delo_shoot>().dmg, Program.Find("Cannon2_monster_bullet").GetComponent<delo_shoot>().dmg));
        Assert.Equal(("COST : 82", "COST : 5172"), (TextOf("Cannon1DMGCost"), TextOf("Cannon2DMGCost")));
    }

    [Fact]
    public void TurretsFireHomingShellsThatHurtMonsters()
    {
        // Cannon1 and its turrets sit 4 left of the start; Go is placed 6 above them.
        Program.Find("Cannon1").SetActive(true);
        folow m = Still("Go", -4, 6);
        m.HP = 100;
        sp.live_monsters = 1;
        Assert.True(WaitFor(() => Named("CannonShell(Clone)").Any(), 200));
        // Moved 3 to the right once a shell is out, so the hit shows that the shell follows its
        // target.
        m.transform.position = m.transform.position + new Vector3(3, 0, 0);
        Assert.True(WaitFor(() => m.HP < 100, 100));
        // One shell's 5 is taken from 100.
        Assert.Equal(95, m.HP);
    }

    [Fact]
    public void ConsoleCommandsWorkOnlyAfterTheCode()
    {
        Run("type ConsoleCommand money", "type ConsoleAmount 50", "press Console send");
        // Before the code is sent, no command takes effect.
        Assert.Equal(0, sp.money);
        Run("type ConsoleCommand 314159265358979323", "press Console send");
        foreach (string command in new[] { "money", "dmg", "lvl" }) Run("type ConsoleCommand " + command, "press Console send");
        // Each command adds the 50 still in ConsoleAmount: money 0 + 50, dmg 5 + 50 and lvl 1 +
        // 50.
        Assert.Equal((50L, 55f, 51), (sp.money, sh.dmg, sp.lvl));
    }

    [Fact]
    public void SliderSetsTheVolume()
    {
        // The slide command sets the value and sends SetVolume itself.
        Run("slide Music 0.5");
        Assert.Equal(0.25f, Program.Find("Music").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void WallsRemovePlayerBulletsAndMonsters()
    {
        // At 15 out, a bullet (radius 0.2) and Go (radius 0.5) both overlap a wall whose edge lies
        // 15 from the start.
        GameObject b = Put("Bullet", 0, 15), m = Put("Go", 0, -15);
        Run("wait 1");
        Assert.True(b == null && m == null);
    }

    [Fact]
    public void CopyTextMirrorsTheHPText()
    {
        ct.HP = 42;
        Run("wait 1");
        Assert.Equal("HP : 42", TextOf("HPCopy"));
    }

    [Fact]
    public void CameraFollowsThePlayer()
    {
        player.transform.position = new Vector3(Program.playerX + 5, Program.playerY, 0);
        Run("wait 1");
        // In one frame the camera moves 20 × 0.02 = 0.4 toward the player.
        Assert.Equal(0.4f, X(Program.Find("Camera").transform), 3);
    }

    // Compares pairs of positions to two decimals.
    class Near : System.Collections.Generic.IEqualityComparer<(float, float)>
    {
        public bool Equals((float, float) a, (float, float) b) => System.Math.Abs(a.Item1 - b.Item1) < 0.005 && System.Math.Abs(a.Item2 - b.Item2) < 0.005;
        /// <summary>
        /// Equals allows a tolerance, so only a constant hash is consistent with it; 0 leaves every
        /// comparison to Equals.
        /// </summary>
        public int GetHashCode((float, float) a) => 0;
    }
}
