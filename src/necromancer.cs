/*
 * Every interval seconds spawns zombies[zombieLVL - 1] at a random x offset from -3 to just under
 * 3, two units below, and counts it in spw.live_monsters.
 */
using UnityEngine;

public class necromancer : MonoBehaviour
{
    public GameObject[] zombies;
    public float timer;
    public short zombieLVL;
    public System.Random rnd;
    public float plus;
    public float interval;
    public spawn spw;

    // Start is called before the first frame update
    void Start()
    {
        rnd = new System.Random();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        if (timer > interval)
        {
            SPAWN();
            timer = 0;
        }
    }
    public void SPAWN()
    {
        try
        {
            float pos = ((rnd.Next(0,6000) - 3000) / 1000f);
            // An out-of-range zombieLVL throws before the count is raised, and the catch skips
            // that spawn.
            Instantiate(zombies[(zombieLVL - 1)], new Vector3(transform.position.x + pos, transform.position.y - 2, transform.position.z), transform.rotation);
            spw.live_monsters++;

        }
        catch
        {

        } 
        
    }
    
}
