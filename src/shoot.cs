/*
 * Handles the player's gun: a left click fires one bullet from prefab a1 toward the mouse, and a
 * right click or a call to BarelShot fires a fan of n_barel bullets. Two independent timers gate
 * them, time0 for the single shot and time for the fan. Each bullet takes its dmg from a1's gogogo
 * at the moment it is cloned. The upgrade methods spend the spawn component's money to raise
 * damage, fan size or bullet speed, at linearly rising prices.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class shoot : MonoBehaviour
{
    public float dmg;
    public float multi = 1;

    public float cost;
    public GameObject spw;

    public GameObject a1;
    public Text tx_buydmg;
    public float time;
    private bool ready;
    private float expected;

    public float time0;
    private bool ready0;
    private float expected0;

    public float dmg_barel;
    
    public int n_barel;

    public float multi2 = 1;
    public float cost2 = 20;
    public Text tx_buydmg2;

    public float multi23 = 1;
    public float cost23 = 50;
    public Text tx_buydmg23;

    public Text showDMG;
    public Text showBarrelDMG;
    public Text showBarrelN;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        showDMG.text = "DMG : " + dmg.ToString(); 
        showBarrelDMG.text = "Special DMG : " + dmg_barel.ToString();
        showBarrelN.text = "Special number : " + n_barel.ToString();
        // A left click fires only once ready0 is set, at least 0.1 s after the last shot.
        if (Input.GetMouseButtonDown(0) & time0 >= expected0 & ready0)
        {
            ready0 = false;
            time0 = 0;
            expected0 = 0;
            a1.gameObject.GetComponent<gogogo>().dmg = dmg;
            
            Vector3 dir = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
            dir.Normalize();
            float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;


            Instantiate(a1, transform.position, Quaternion.Euler(0, 0, (angle - 90)/2));
            


        }
        // Timers stop growing once they reach 10; when a threshold is passed, expected is set to
        // the current time, which keeps time >= expected true until the next shot resets both.
        if (time < 10)
        {
            time += Time.deltaTime;
        }
        if ((time >= 3) & !ready)
        {
            ready = true;
            expected = time;
        }
        if (time0 < 10)
        {
            time0 += Time.deltaTime;
        }
        if ((time0 >= 0.1f) & !ready0)
        {
            ready0 = true;
            expected0 = time0;
        }
    }

    private void LateUpdate()
    {
        if (Input.GetMouseButtonDown(1))
        {
            BarelShot();
        }
    }
    public void BarelShot()
    {
        // Right click and the button fire the spread at most once every 3 s.
        if (time >= expected & ready)
        {
            ready = false;
            time = 0;
            expected = 0;
            a1.GetComponent<gogogo>().dmg = dmg_barel;

            // With n_barel 3 the z offsets are 60, 120 and 180; with n_barel 0 the loop never
            // runs.
            int shot = 1;
            
            for (; shot != (n_barel + 1); shot++)
            {
                a1.gameObject.GetComponent<gogogo>().dmg = dmg_barel;

                Vector3 dir = Camera.main.ScreenToWorldPoint(Input.mousePosition) - transform.position;
                dir.Normalize();
                float angle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg;

                Instantiate(a1, transform.position, Quaternion.Euler(transform.rotation.x, transform.rotation.y, ((angle - 90)/2) + shot*(180f/n_barel)));
            }

        }
    }
    public void dmg_plus(float plus)
    {
        if (spw.GetComponent<spawn>().money >= cost)
        {
            spw.GetComponent<spawn>().money -= (long)cost;
            dmg += plus;
            // multi is never changed here, so with multi 1 each purchase raises the price by 12;
            // the upgrades below add 27 and 275 the same way.
            cost += multi * 12;
            tx_buydmg.text = "COST : " + cost;
        }
    }
    public void dmgn_plus(float plus)
    {
        if (spw.GetComponent<spawn>().money >= cost2)
        {
            dmg_barel += plus;
            spw.GetComponent<spawn>().money -= (long)cost2;
            cost2 += multi2 * 27;
            tx_buydmg2.text = "COST : " + cost2;
        }
    }
    public void n_plus(float plus)
    {
        if (spw.GetComponent<spawn>().money >= cost23)
        {
            n_barel += (int)plus;
            spw.GetComponent<spawn>().money -= (long)cost23;
            cost23 += multi23 * 275;
            tx_buydmg23.text = "COST : " + cost23;

        }
    }
    public void bullet_speed(float plus)
    {
        // This changes the prefab itself, so only bullets cloned after the call get the new speed.
        a1.GetComponent<gogogo>().speed += plus;
    }


}
