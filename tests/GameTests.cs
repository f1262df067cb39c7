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
        Program.Build();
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
        for (; frames > 0 && !done(); frames--) Host.Frame(Program.dt);
        return done();
    }

    static GameObject[] Named(string name) => Host.objects.Where(o => o.name == name).ToArray();
    static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
    static string TextOf(string name) => Program.Find(name).GetComponent<Text>().text;
    // Offsets from the player's start.
    static float X(Component c) => c.transform.position.x - Program.playerX;
    static float Y(Component c) => c.transform.position.y - Program.playerY;

    static GameObject Put(string prefab, float dx, float dy) =>
        Object.Instantiate(Program.Find(prefab), new Vector3(Program.playerX + dx, Program.playerY + dy, 0), Quaternion.identity);

    static gogogo Bullet(float dx, float dy, float dmg)
    {
        gogogo b = Put("Bullet", dx, dy).GetComponent<gogogo>();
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
        f.speed = 0;
        return f;
    }

    [Fact]
    public void LeftClickFiresOneBulletTowardTheMouseAtMostEvery0_1s()
    {
        Run("wait 6", "mouse 520 300", "click 0", "click 0", "wait 9");
        gogogo b = Assert.Single(Named("Bullet(Clone)")).GetComponent<gogogo>();
        Assert.Equal(5, b.dmg);
        Assert.Equal(2, X(b), 2);
        Assert.Equal(0, Y(b), 2);
    }

    [Fact]
    public void SpecialShotFiresAnEvenSpreadOnceIn3s()
    {
        Run("mouse 400 420", "wait 10", "click 1");
        Assert.Empty(Named("Bullet(Clone)"));
        Run("wait 150", "click 1", "click 1");
        GameObject[] spread = Named("Bullet(Clone)");
        Assert.All(spread, b => Assert.Equal(3, b.GetComponent<gogogo>().dmg));
        Assert.Equal(new[] { 60.0, 120, 180 }, spread.Select(b => System.Math.Round(b.transform.rotation.eulerAngles.z)).OrderBy(z => z));
        sh.BarelShot();
        Assert.Equal(3, Named("Bullet(Clone)").Length);
        Run("wait 150");
        Assert.Empty(Named("Bullet(Clone)"));
        sh.BarelShot();
        Assert.Equal(3, Named("Bullet(Clone)").Length);
    }

    [Fact]
    public void BulletSpeedRaisesTheSpeedOfNewBullets()
    {
        Run("press Player bullet_speed 5", "wait 6", "mouse 520 300", "click 0", "wait 1");
        Assert.Equal(0.3f, X(Assert.Single(Named("Bullet(Clone)")).transform), 3);
    }

    [Fact]
    public void WaveSpawnsLvlMonstersAndABombAndLevelsUpOnlyWhenWon()
    {
        sp.lvl = 2;
        Run("press Spawner startround", "wait 1");
        Assert.Single(Tagged("monster"));
        Assert.Single(Named("Bomb(Clone)"));
        Run("wait 50", "press Spawner startround", "wait 50");
        Assert.Equal(2, Tagged("monster").Length);
        Assert.Equal((2, false, "Alive : 2"), (sp.live_monsters, sp.roundrunning, TextOf("Alive")));
        foreach (GameObject m in Tagged("monster")) m.GetComponent<folow>().HP = 0;
        Run("wait 2");
        Assert.Equal((3, false, "LVL : 3"), (sp.lvl, sp.inbattle, TextOf("Level")));
        Assert.Empty(Named("Bomb(Clone)"));

        Run("press Spawner startround", "wait 1");
        ct.HP = 0;
        Run("wait 60");
        Assert.Equal(3, sp.lvl);
        Assert.Empty(Tagged("monster"));
    }

    [Fact]
    public void HealthBarFollowsItsMonsterAndShrinksWithHP()
    {
        folow m = Put("Go", 3, 5).GetComponent<folow>();
        Run("wait 2");
        GameObject bar = Assert.Single(Named("HealthBar(Clone)"));
        Assert.Equal(X(m), X(bar.transform), 3);
        Assert.True(Y(bar.transform) > Y(m));
        m.HP = 5;
        Run("wait 1");
        Assert.Equal(0.5f, bar.transform.localScale.x, 3);
        m.HP = 0;
        Run("wait 2");
        Assert.True(bar == null);
    }

    [Fact]
    public void FKeyClosesPanelsOneThreeFourAndShowsTwo()
    {
        Run("key f");
        Assert.Equal(new[] { false, true, false, false }, new[] { "Panel1", "Panel2", "Panel3", "Panel4" }.Select(p => Program.Find(p).activeSelf));
    }

    // Compares pairs of positions to two decimals.
    class Near : System.Collections.Generic.IEqualityComparer<(float, float)>
    {
        public bool Equals((float, float) a, (float, float) b) => System.Math.Abs(a.Item1 - b.Item1) < 0.005 && System.Math.Abs(a.Item2 - b.Item2) < 0.005;
        public int GetHashCode((float, float) a) => 0;
    }
}
