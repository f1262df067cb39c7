/*
 * Controls one monster. Start finds the player and spawner by tag and builds a detached health bar
 * for it. Each frame Update turns and moves it by type1 ("follow" chases the player, "runner" goes
 * straight down), fires by type ("shoot" single aimed shots, "n_shoot" a ring of n_shoot bullets),
 * and at zero HP removes it, lowers the live count and pays mn money. Collisions take damage from
 * player bullets or hurt the player and send the monster back near the spawner; GAMEOVER, reached
 * through SendMessage, removes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class folow : MonoBehaviour
{
    public System.Random Rnd;
    public Text tx;
    public short damage;
    public string type;
    Transform target;
    public Color clr;
    public GameObject monster_bullet;
    public float speed;
    float time;
    float expected;

    bool isRunning;
    public float HP;
    public GameObject a1;
    public GameObject plaja;
    public GameObject spawner;
    public long mn;
    public int n_shoot;
    public float bullet_speed;
    public GameObject healthbar;

    public string type1;
    public string type2;

    // Start is called before the first frame update
    public void Start()
    {
        try
        {
            target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        }
        catch
        {

        }
        Rnd = new System.Random();
        spawner = GameObject.FindGameObjectWithTag("spwn");
        // The bar is created as a child so it starts at this position, then unparented so the
        // monster's rotation does not turn it, and is given this transform as its target.
        GameObject bar = Instantiate(healthbar, transform);
        bar.GetComponent<healthbar>().maxhp = HP;
        bar.transform.parent = null;
        bar.transform.localScale = new Vector3(1, 0.2f, 1);
        bar.transform.rotation = Quaternion.Euler(0, 0, 0);
        bar.GetComponent<healthbar>().target = this.transform;
        
    }


    // Update is called once per frame
    void Update()
    {
        if (type1 == "follow")
        {
            Vector3 direction = target.transform.position - transform.position;
            direction.Normalize();
            // Atan2 gives radians from the +x axis; Rad2Deg turns them into degrees, so a target
            // straight above gives 90.
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0, 0, angle + 90);
        }
        else
            if (type1 == "runner")
            {
                transform.rotation = Quaternion.Euler(0, 0, 0);
            }
        if(HP <= 0)
        {
            // Destroy takes effect after this frame's updates, so the rest of Update still runs
            // once for a dead monster.
            Destroy(gameObject);
            spawner = GameObject.FindGameObjectWithTag("spwn");
            spawner.GetComponent<spawn>().live_monsters--;
            spawner.GetComponent<spawn>().money += mn;
            GameObject.FindGameObjectWithTag("txtLIVE").GetComponent<Text>().text = "Alive : " + spawner.GetComponent<spawn>().live_monsters;
        }
        if(type == "shoot")
        {
            time += Time.deltaTime;
            if (time > 1.5 & !isRunning )
            {
                isRunning = true;
                // Int Random.Range returns 0 to 2999999 and integer division turns that into 0, 1
                // or 2, so a shot comes 1.5 s plus a whole number of seconds after the last.
                expected = time + UnityEngine.Random.Range(0, 3000000)/1000000;
            }
            if ((time > expected)&(isRunning == true))
            {
                isRunning = false;
                time = 0;
                expected = 0;
                // The values set on the prefab a1 are copied into every clone Instantiate makes.
                a1.gameObject.GetComponent<monster_gogogo>().dmg = damage;
                a1.gameObject.GetComponent<monster_gogogo>().speed = bullet_speed;


                Vector3 relativePos = (target.position - transform.position);
                relativePos.Normalize();
                float angle = Mathf.Atan2(relativePos.y, relativePos.x) * Mathf.Rad2Deg;
                // monster_gogogo moves along transform.up in its own space, which applies the z
                // rotation twice, so half of angle - 90 sends the bullet toward the player;
                // Random.Range(-7, 8) adds -7 to 7 to the z value.
                Instantiate(a1, transform.position, Quaternion.Euler(transform.rotation.x, transform.rotation.y, (angle / 2) - 45 + (UnityEngine.Random.Range(-7, 8))));

            }
        }
        if (type == "n_shoot")
        {
            time += Time.deltaTime;
            System.Random rn = new System.Random();
            if (time >= 1.5 & !isRunning)
            {
                isRunning = true;
                // Here the division is by 1000f, so the extra wait is any fraction of a second
                // below 1.
                expected = (time + rn.Next(0, 1000)/1000f);
            }
            


            if ((time >= expected)&(isRunning == true))
            {
                
                isRunning = false;
                time = 0;
                expected = 0;
                a1.GetComponent<monster_gogogo>().dmg = damage;
                a1.gameObject.GetComponent<monster_gogogo>().speed = bullet_speed;
                int shot = 1;
                // Fires n_shoot bullets, shot running 1..n_shoot; with n_shoot 0 nothing fires.
                for (; shot != (n_shoot+1); shot++)
                {
                    a1.gameObject.GetComponent<monster_gogogo>().dmg = damage;

                    Vector3 relativePos = (target.position - transform.position);
                    relativePos.Normalize();
                    float angle = Mathf.Atan2(relativePos.y, relativePos.x) * Mathf.Rad2Deg;
                    // 360/n_shoot is integer division, so with n_shoot 7 each shot's z offset
                    // grows by 51.
                    Instantiate(a1, transform.position, Quaternion.Euler(transform.rotation.x, transform.rotation.y, (angle / 2) - 45 + (shot * (360/n_shoot))));

                }

            }
        }
        if (type1 == "follow")
        {
            try
            {
                transform.position = Vector2.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
            }
            catch
            {

            }
        }
        else
        if (type1 == "runner")
        {
            try
            {
                // The goal is always one unit below, so the monster drifts straight down at speed
                // units per second while a step stays under one unit.
                transform.position = Vector2.MoveTowards(transform.position, new Vector3(transform.position.x, transform.position.y - 1, transform.position.z) , speed * Time.deltaTime);
            }
            catch
            {

            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        try
        {
            // A layer-8 object without gogogo makes the first read throw, and delo_gogogo's dmg is
            // taken instead; the outer catch ignores any further failure.
            if (collision.gameObject.layer == 8 ) /* player bullet | delo bullet*/
            {
                try
                {
                    HP -= collision.gameObject.transform.GetComponent<gogogo>().dmg;
                    Destroy(collision.gameObject);
                }
                catch
                {
                    HP -= collision.gameObject.transform.GetComponent<delo_gogogo>().dmg;
                    Destroy(collision.gameObject);
                }
            }
            if (collision.gameObject.layer == 10) /* player */
            {
                if (type == "go")
                {
                collision.gameObject.GetComponent<controller>().HP -= (damage );
                if (collision.gameObject.GetComponent<controller>().HP <= 0)
                {
                    collision.gameObject.GetComponent<controller>().zomrelsom();
                }
                // Int Range excludes the maximum, so the monster reappears at an x offset of -9 to
                // 8 and a y offset of -3 to 2 from the spawner.
                transform.position = new Vector3(spawner.transform.position.x + UnityEngine.Random.Range(-9, 9), spawner.transform.position.y + UnityEngine.Random.Range(-3, 3), transform.position.z);

                    
                }
                else if (type != "zombie")
                {
                    // damage is a short, so this is integer division: 25 deals 2. Monsters of type
                    // zombie deal nothing on contact.
                    collision.gameObject.GetComponent<controller>().HP -= (damage / 10);
                    if (collision.gameObject.GetComponent<controller>().HP <= 0)
                    {
                        collision.gameObject.GetComponent<controller>().zomrelsom();
                    }
                    transform.position = new Vector3(spawner.transform.position.x + UnityEngine.Random.Range(-9, 9), spawner.transform.position.y + UnityEngine.Random.Range(-3, 3), transform.position.z);
                }
            }
        }
        catch { }
    }
    public void GAMEOVER()
    {
        Destroy(this.gameObject);
    }
}
