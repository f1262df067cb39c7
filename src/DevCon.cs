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
    string command;
    string amount;
    bool unlocked;

    public void send()
    {
        command = in1.text;
        amount = in2.text;
        // Entering this fixed code in the first field unlocks the commands. unlocked then stays
        // true for the object's lifetime.
        if (command == "314159265358979323")
        {
            unlocked = true;
        }
        if (unlocked == true)
        {
            switch (command)
            {
                case "money":
                    // amount must parse as an int, otherwise int.Parse throws.
                    sp.money += int.Parse(amount);
                    break;
                case "dmg":
                    st.dmg += int.Parse(amount);
                    break;
                case "lvl":
                    sp.lvl += int.Parse(amount);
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
