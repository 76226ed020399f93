/*
 * Stores the name of the active scene in a public field at start.
 */
using UnityEngine;


using UnityEngine.SceneManagement;

public class TestStrt : MonoBehaviour
{
    public string nameScena;
	// Use this for initialization
	void Start ()
	{
        nameScena = SceneManager.GetActiveScene().name;
    }
}
