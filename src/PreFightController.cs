using UnityEngine;

/// <summary>
/// Scene-wide singleton that picks the thug of the next fight: 0 Icepop, 1 Lollipop, 2 Jelly.
/// </summary>
public class PreFightController : MonoBehaviour
{
    public int EnemyIndex;

    private static PreFightController instance;
    public static PreFightController Instance
    {
        get { return instance; }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
    }
}
