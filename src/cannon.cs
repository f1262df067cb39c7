/*
 * Sells and upgrades two cannons, gated by the level and money held in the spawn component that
 * Start finds by the "spwn" tag. Update shows each cannon's prices once, when level 35 or 80 is
 * first reached. kupitdelo1 and kupitdelo2 buy a cannon by activating it and deactivating this
 * object, which also stops this Update. deloplus raises delo_shoot dmg on a cannon's children and
 * grows that upgrade's price.
 */
using UnityEngine;
using UnityEngine.UI;

public class cannon : MonoBehaviour
{
    public float pls_multi = 2;
    public float multi = 2;
    public float cost = 3000;

    public float pls_multi2 = 2;
    public float multi2 = 2;
    public float cost2 = 5000;

    public float pls_multi23 = 2;
    public float multi23 = 2;
    public float cost23 = 20;

    public float pls_multi234 = 2;
    public float multi234 = 2;
    public float cost234 = 5000;

    bool reached35;
    bool reached80;

    public GameObject cannon1;
    public GameObject cannon2;

    public GameObject spw;

    public GameObject event_but;

    public Button cn1_buy;
    public Text cn1_buy_tx;

    public Button cn2_buy;
    public Text cn2_buy_tx;

    public Button cn1_dmg;
    public Text cn1_dmg_tx;

    public GameObject cn2_dmg;
    public Text cn2_dmg_tx;

    public GameObject cnn1;
    public GameObject cnn2;

    // Start is called before the first frame update
    void Start()
    {
        spw = GameObject.FindGameObjectWithTag("spwn");
    }

    // Update is called once per frame
    void Update()
    {
        // reached35 and reached80 make each price refresh happen once, on the first frame the level
        // is reached.
        if (spw.GetComponent<spawn>().lvl >= 35 & !reached35)
        {
            reached35 = true;
            cn1_dmg_tx.text = cost23.ToString();
            cn1_buy_tx.text = cost.ToString();
        }
        if (spw.GetComponent<spawn>().lvl >= 80 & !reached80)
        {
            reached80 = true;
            cn2_buy_tx.text = cost2.ToString();
            cn2_dmg_tx.text = cost234.ToString();
        }
    }


    public void kupitdelo1()
    {
        if ((spw.GetComponent<spawn>().lvl >= 35) & (spw.GetComponent<spawn>().money >= cost))
        {
            // The cast drops any fraction of cost before it is taken from the long money.
            spw.GetComponent<spawn>().money -= (long)cost;

            cannon1.SetActive(true);
            gameObject.SetActive(false);
        }
    }
    public void kupitdelo2()
    {
        if ((spw.GetComponent<spawn>().lvl >= 80) & (spw.GetComponent<spawn>().money >= cost2))
        {
            spw.GetComponent<spawn>().money -= (long)cost2;

            cannon2.SetActive(true);
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Only plus values 1 and 5 do anything: 1 upgrades cannon1 from level 35 and 5 upgrades
    /// cannon2 from level 80, with plus also being the damage added.
    /// </summary>
    public void deloplus(float plus)
    {
        if ((plus == 1) & (spw.GetComponent<spawn>().lvl >= 35) & (spw.GetComponent<spawn>().money >= cost23))
        {
            // GetComponentInChildren<Transform>() returns cannon1's own Transform, and enumerating
            // a Transform yields its direct children, each of which needs a delo_shoot.
            foreach (Transform child in cannon1.GetComponentInChildren<Transform>())
            {
                child.gameObject.GetComponent<delo_shoot>().dmg += plus;

            }

            spw.GetComponent<spawn>().money -= (long)cost23;
            // From the starting values pls_multi23 goes 2 to 12, multi23 2 to 62 and cost23 20 to
            // 82; the next buy gives 22, 172 and 254.
            pls_multi23 += 10;
            multi23 += (5 * pls_multi23);
            cost23 += multi23;
            cn1_dmg_tx.text = "COST : " + cost23;
            
        }
        if ((plus == 5) & (spw.GetComponent<spawn>().lvl >= 80) & (spw.GetComponent<spawn>().money >= cost234))
        {
            foreach (Transform child in cannon2.GetComponentInChildren<Transform>())
            {
                child.gameObject.GetComponent<delo_shoot>().dmg += plus;

            }

            spw.GetComponent<spawn>().money -= (long)cost234;
            // From the starting values the first upgrade makes pls_multi234 17, multi234 172 and
            // cost234 5172.
            pls_multi234 += 15;
            multi234 += (10 * pls_multi234);
            cost234 += multi234;
            cn2_dmg_tx.text = "COST : " + cost234;

            
        }
    }
}
