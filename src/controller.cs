/*
 * Drives the player: each frame it shows HP, turns toward the mouse, ends the run at zero HP and
 * refills HP whenever spawn reports no live monsters. Monster-layer collisions subtract the other
 * object's dmg, and hp_plus sells max-HP upgrades at a rising price. zomrelsom clears
 * spwn.roundrunning, sends GAMEOVER to objects tagged monster and monster_bullet, resets the spawn
 * counters and moves the player to a fixed position.
 */
using UnityEngine;
using UnityEngine.UI;

public class controller : MonoBehaviour
{
    public spawn spwn;
    public Camera cmr;
    public float HP;
    public GameObject spw;

    public float multi;
    public float cost =  10;
    public Text tx_buyhp;

    public float pls_multi = 1;

    public float maxHP;

    public Button but;
    public GameObject t1;
    public GameObject t2;
    public GameObject t3;
    public GameObject t4;

    public Text hpshow;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        hpshow.text = "HP : " + HP.ToString();
        Vector3 dir = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
        dir.Normalize();
        float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;
        // Subtracting 90 points the object's up axis, rather than its right axis, at the mouse.
        transform.rotation = Quaternion.Euler(0, 0, angle - 90);
        if(HP <= 0)
        {
            zomrelsom();
        }
        if (spw.GetComponent<spawn>().live_monsters == 0)
        {
            HP = maxHP;
        }

        // The F key closes t1, t3 and t4 and shows t2 through the exit component on but; any
        // failure is ignored.
        if (Input.GetKeyDown("f"))
        {
            try
            {
                but.GetComponent<exit>().close(t1);
                but.GetComponent<exit>().show(t2);
                but.GetComponent<exit>().close(t3);
                but.GetComponent<exit>().close(t4);
            }
            catch { }
        }

    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 9) /* monster */
        {
            // If reading monster_gogogo throws, the object is treated as a bomb and its dmg is
            // used instead.
            try
            {
                HP -= collision.gameObject.GetComponent<monster_gogogo>().dmg;
            }
            catch
            {
                HP -= collision.gameObject.GetComponent<bomb>().dmg;
            }
            Destroy(collision.gameObject);
        }
    }

    public void hp_plus(float plus)
    {
        if (spw.GetComponent<spawn>().money >= cost)
        {

            spw.GetComponent<spawn>().money -= (long)cost;
            pls_multi += 4;
            // With the declared start values (pls_multi 1, multi 0, cost 10) pls_multi becomes 5,
            // 9, 13; 1.25 times each ends in .25, so int.Parse throws and the catch adds
            // 2*pls_multi, giving multi 10, 28, 54 and cost 20, 48, 102.
            try
            {
                multi += int.Parse(float.Parse((1.25 * pls_multi).ToString()).ToString()); }
            catch
            {
                multi += 2 * pls_multi;
            }
            
            cost += multi;
            maxHP += plus + 2;
            HP = maxHP;
            tx_buyhp.text = "COST : " + cost;
            
        }
    }
    public void zomrelsom()
    {
        spwn.roundrunning = false;
        foreach (GameObject monster in GameObject.FindGameObjectsWithTag("monster"))
        {
            monster.SendMessage("GAMEOVER");
            
        }
        foreach (GameObject monster_bullet in GameObject.FindGameObjectsWithTag("monster_bullet"))
        {
            
            try
            {
            monster_bullet.SendMessage("GAMEOVER");
            }
            catch
            {
            }
            
        }

        HP = maxHP;
        spw.GetComponent<spawn>().live_monsters = 0;
        spw.GetComponent<spawn>().inbattle = false;
        transform.position = new Vector3(-99.75687f, -102.2878f, 0);
        spw.GetComponent<spawn>().live_monsters = 0;

    }

}
