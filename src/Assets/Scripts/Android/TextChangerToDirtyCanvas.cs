using UnityEngine;
using TMPro;

public class TextChangerToDirtyCanvas : MonoBehaviour
{
    public TextMeshProUGUI text;
    private int i = 0;
	// Update is called once per frame
	void Update ()
    {
        i++;
        text.text = i.ToString();
        if (i == 9)
            i = 0;
    }
}
