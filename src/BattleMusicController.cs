/*
 * Keeps one music object alive across scene loads: the first instance registers itself and
 * persists, and any later duplicate destroys itself in Awake.
 */
using UnityEngine;

public class BattleMusicController : MonoBehaviour
{
    private static BattleMusicController instance = null;

    public static BattleMusicController Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake ()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        DontDestroyOnLoad(this.gameObject);
    }
}
