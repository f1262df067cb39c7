/*
 * Moves a projectile toward a chosen target each frame and settles hits by trading damage. The
 * type field sets what it hunts: "monster" chases objects tagged monster, and any other value
 * chases objects tagged monster_bullet. When target is null, including after Unity destroys the
 * object being chased, Update draws a new target at random from the tagged objects and destroys
 * the projectile if there are none. delo_shoot sets dmg, speed and target before spawning it.
 */
using System.Collections.Generic;
using UnityEngine;

public class delo_gogogo : MonoBehaviour
{
    public float speed;
    /// <summary>
    /// Damage pool spent in collisions; it shrinks whenever the projectile wins a trade against a
    /// monster_gogogo.
    /// </summary>
    public float dmg;
    public GameObject target;
    public List<GameObject> targets;
    public string type;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (type == "monster")
        {
            if (target == null)
            {
                targets = new List<GameObject>();
                int n = GameObject.FindGameObjectsWithTag("monster").Length;
                foreach (GameObject GO in GameObject.FindGameObjectsWithTag("monster"))
                {
                    targets.Add(GO);
                }
                if (n > 0)
                {
                    // Random.Range with int arguments excludes the upper bound, so the index runs
                    // from 0 to n-1; with 3 monsters it picks 0, 1 or 2.
                    target = targets[Random.Range(0, n)];
                }
                else
                {
                    Destroy(gameObject);
                }

                // Destroy takes effect only at the end of the frame, so this return skips the
                // steering below when no target could be chosen.
                if (target == null)
                {
                    Destroy(gameObject);
                    return;
                }

                try
                {

                    // The heading is half the target angle: a target straight to the right gives
                    // angle 0 and a z rotation of -45, and a target straight up gives 90 and 0.
                    Vector3 dif = target.transform.position - transform.position;
                    dif.Normalize();
                    float angle = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;
                    transform.rotation = Quaternion.Euler(0f, 0f, (angle - 90) / 2);

                    // Distance per frame is speed times the frame time, so the movement rate does
                    // not depend on the frame rate.
                    transform.Translate(transform.up * Time.deltaTime * speed);
                }
                catch
                {

                }
            }
            else
            {
                // Any exception while steering is swallowed, which leaves the projectile unmoved
                // for this frame.
                try
                {

                Vector3 dif = target.transform.position - transform.position;
                dif.Normalize();
                float angle = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.Euler(0f, 0f, (angle - 90) / 2);

                transform.Translate(transform.up * Time.deltaTime * speed);
                }
                catch
                {

                }
            }
        }
        else // my
        {
            if (target == null)
            {
                targets = new List<GameObject>();
                // Same flow as the monster branch, but the candidates are objects tagged
                // monster_bullet.
                int n = GameObject.FindGameObjectsWithTag("monster_bullet").Length;
                foreach (GameObject GO in GameObject.FindGameObjectsWithTag("monster_bullet"))
                {
                    targets.Add(GO);
                }
                if (n > 0)
                {
                    target = targets[Random.Range(0, n)];
                }
                else
                {
                    Destroy(gameObject);
                }

                if (target == null)
                {
                    Destroy(gameObject);
                    return;
                }

                try
                {

                    Vector3 dif = target.transform.position - transform.position;
                    dif.Normalize();
                    float angle = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;
                    transform.rotation = Quaternion.Euler(0f, 0f, (angle - 90) / 2);

                    transform.Translate(transform.up * Time.deltaTime * speed);
                }
                catch
                {

                }
            }
            else
            {
                try
                {

                    Vector3 dif = target.transform.position - transform.position;
                    dif.Normalize();
                    float angle = Mathf.Atan2(dif.y, dif.x) * Mathf.Rad2Deg;
                    transform.rotation = Quaternion.Euler(0f, 0f, (angle - 90) / 2);

                    transform.Translate(transform.up * Time.deltaTime * speed);
                }
                catch
                {

                }
            }
        }

    }

    /// <summary>
    /// Only layer 9 objects count. The larger dmg wins and keeps the difference: 5 against 3 leaves
    /// this projectile with 2 and destroys the other, 3 against 5 leaves the other with 2 and
    /// destroys this one, and equal values destroy both.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        // A layer 9 object without monster_gogogo makes GetComponent return null, and the
        // resulting exception is swallowed, so the hit is ignored.
        try
        {
            if (collision.gameObject.layer == 9)
            {
                if (dmg > collision.gameObject.transform.GetComponent<monster_gogogo>().dmg)
                {
                    dmg -= collision.gameObject.transform.GetComponent<monster_gogogo>().dmg;
                    Destroy(collision.gameObject);
                }
                else if (dmg < collision.gameObject.transform.GetComponent<monster_gogogo>().dmg)
                {
                    collision.gameObject.transform.GetComponent<monster_gogogo>().dmg -= dmg;
                    Destroy(gameObject);
                }
                else if (dmg == collision.gameObject.transform.GetComponent<monster_gogogo>().dmg)
                {
                    Destroy(gameObject);
                    Destroy(collision.gameObject);
                }

            }
        }
        catch
        {

        }

    }

}
