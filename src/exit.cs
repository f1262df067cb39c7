using UnityEngine;

/// <summary>
/// Hides and shows UI panels.
/// </summary>
public class exit : MonoBehaviour
{
    public void close(GameObject panel)
    {
        panel.SetActive(false);
    }
    public void show(GameObject panel)
    {
        panel.SetActive(true);
    }
}
