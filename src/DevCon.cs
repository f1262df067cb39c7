using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Developer console. It reads a command from in1 and an integer amount from in2.
/// </summary>
public class DevCon : MonoBehaviour
{
    public InputField in1;
    public InputField in2;
    public spawn sp;
    public shoot st;
    string st1;
    string st2;
    bool enb;

    public void send()
    {
        st1 = in1.text;
        st2 = in2.text;
        // Entering this fixed code in the first field unlocks the commands. enb then stays true
        // for the object's lifetime.
        if (st1 == "314159265358979323")
        {
            enb = true;
        }
        if (enb == true)
        {
            switch (st1)
            {
                case "money":
                    // st2 must parse as an int, otherwise int.Parse throws.
                    sp.money += int.Parse(st2);
                    break;
                case "dmg":
                    st.dmg += int.Parse(st2);
                    break;
                case "lvl":
                    sp.lvl += int.Parse(st2);
                    break;

            }
        }
    }


    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
