using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Runs the waves: lvl monsters a wave, picked at random from monsters, near this object.
/// </summary>
public class spawn : MonoBehaviour
{
    public long money;
    public int lvl = 1;
    public int live_monsters;
    public bool roundrunning;
    public bool inbattle;

    public GameObject[] monsters;
    public GameObject bomb;
    public float interval;

    public Text showMoney;
    public Text showLVL;

    float time;
    int spawned;

    // Update is called once per frame
    void Update()
    {
        if (roundrunning)
        {
            time += Time.deltaTime;
            // The first monster comes at once, then one every interval seconds.
            if ((spawned == 0) | (time >= interval))
            {
                time = 0;
                Instantiate(monsters[Random.Range(0, monsters.Length)], near(), Quaternion.Euler(0, 0, 0));
                live_monsters++;
                // One bomb a wave, not counted: it leaves by itself once no monster lives.
                if (spawned == 0)
                {
                    Instantiate(bomb, near(), Quaternion.Euler(0, 0, 0));
                }
                spawned++;
                if (spawned >= lvl)
                {
                    roundrunning = false;
                }
            }
        }
        else if (inbattle & (live_monsters == 0))
        {
            // The wave is won; zomrelsom clears inbattle, so a lost wave does not level up.
            inbattle = false;
            lvl++;
        }
        showMoney.text = "Money : " + money;
        showLVL.text = "LVL : " + lvl;
        GameObject.FindGameObjectWithTag("txtLIVE").GetComponent<Text>().text = "Alive : " + live_monsters;
    }

    // The start button.
    public void startround()
    {
        if (inbattle)
        {
            return;
        }
        inbattle = true;
        roundrunning = true;
        spawned = 0;
        time = 0;
    }

    // Range on ints gives x offsets -9..8 and y -3..2, as folow's jump back.
    Vector3 near()
    {
        return new Vector3(transform.position.x + Random.Range(-9, 9), transform.position.y + Random.Range(-3, 3), transform.position.z);
    }
}
