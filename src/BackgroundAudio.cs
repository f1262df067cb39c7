using UnityEngine;
using UnityEngine.UI;

public class BackgroundAudio : MonoBehaviour
{
    public AudioSource audiosource;
    public Slider sld;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SetVolume()
    {
        // Squaring the slider value gives a gentler volume curve: a slider at 0.5 sets volume
        // 0.25.
        audiosource.volume = sld.value * sld.value;
    }
}
