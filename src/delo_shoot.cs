/*
 * Fires homing delo_gogogo projectiles at random monsters while the spawn object reports live
 * monsters. Start caches the object tagged spwn, and Update reads it every frame. A timer arms
 * after 1.5 seconds and fires at a random moment within the next second. Each shot loads the
 * chosen prefab with this shooter's dmg, speed and target, then clones it.
 */
using System.Collections.Generic;
using UnityEngine;

public class delo_shoot : MonoBehaviour
{
    public float dmg;
    public float frequency;

    /// <summary>
    /// time counts up from the last shot; big marks that the random firing moment in expected has
    /// been drawn.
    /// </summary>
    public float time;
    public bool big;
    public float expected;

    public GameObject a1;
    public GameObject a2;
    public float speed;
    public GameObject target;
    public List<GameObject> targets;
    public GameObject spw;
    public string type;

    // Start is called before the first frame update
    void Start()
    {
        spw = GameObject.FindGameObjectWithTag("spwn");

    }

    // Update is called once per frame
    void Update()
    {


        if (spw.GetComponent<spawn>().live_monsters != 0)
        {

            targets = new List<GameObject>();
            // Targets always come from the monster tag whatever type is, and a new one is drawn
            // every frame.
            int n = GameObject.FindGameObjectsWithTag("monster").Length;
            foreach (GameObject GO in GameObject.FindGameObjectsWithTag("monster"))
            {
                targets.Add(GO);
            }
            if (n > 0)
            {
                target = targets[Random.Range(0, n)];
            }
            else
            {
                target = null;
            }



            time += Time.deltaTime;
            if ((time > 1.5) && (big == false))
            {
                big = true;
                // The int Random.Range returns 0 to 999999, so the delay is 0 to 0.999999 s. If
                // time first passes 1.5 at 1.52, the shot fires once time exceeds a value between
                // 1.52 and 2.52.
                expected = time + Random.Range(0, 1000000) / 1000000f;
            }
            // Without a target the armed shot waits, keeping time and expected, until a monster
            // appears.
            if ((time > expected) && (big == true) && (target != null))
            {
                if (type == "monster")
                {
                    big = false;
                    time = 0;
                    expected = 0;
                    // The values are written onto the prefab before Instantiate so that the clone
                    // starts with them.
                    a1.gameObject.GetComponent<delo_gogogo>().dmg = dmg;
                    a1.gameObject.GetComponent<delo_gogogo>().speed = speed;
                    a1.gameObject.GetComponent<delo_gogogo>().target = target;
                    Vector3 dif = target.transform.position - transform.position;
                    dif.Normalize();
                    float angle = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;
                    // angle / 2 - 45 equals the (angle - 90) / 2 heading that delo_gogogo steers
                    // toward, plus an integer spread of -7 to 7 degrees.
                    Instantiate(a1, transform.position, Quaternion.Euler(transform.rotation.x, transform.rotation.y, angle / 2 - 45 + Random.Range(-7, 8)));
                }
                else // my
                {
                    big = false;
                    time = 0;
                    expected = 0;
                    a2.gameObject.GetComponent<delo_gogogo>().dmg = dmg;
                    a2.gameObject.GetComponent<delo_gogogo>().speed = speed;
                    a2.gameObject.GetComponent<delo_gogogo>().target = target;
                    Vector3 dif = target.transform.position - transform.position;
                    dif.Normalize();
                    float angle = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;
                    Instantiate(a2, transform.position, Quaternion.Euler(transform.rotation.x, transform.rotation.y, angle / 2 - 45 + Random.Range(-7, 8)));
                }

            }
        }
    }
}
