using UnityEngine;

// Zamena za UnityEngine.Input: dok je reklama na ekranu korisnik ne moze nista da pritisne
public class Input : MonoBehaviour
{
    static bool userInteraction = true;

    public static void TurnOffUserInteraction()
    {
        userInteraction = false;
    }

    public static void TurnOnUserInteraction()
    {
        userInteraction = true;
    }

    public static bool GetKeyDown(KeyCode key)
    {
        return userInteraction && UnityEngine.Input.GetKeyDown(key);
    }

    public static Vector3 acceleration
    {
        get { return UnityEngine.Input.acceleration; }
    }
}
