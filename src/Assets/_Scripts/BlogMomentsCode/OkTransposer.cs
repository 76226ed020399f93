/*
 * Raises okHolder by offset when enabled and snaps it back to originalPos when disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class OkTransposer : MonoBehaviour
{
	public Transform okHolder;
	public float offset;
	public Transform originalPos;
	void OnEnable()
	{		
		okHolder.position += new Vector3(0,offset,0);
	}

	void OnDisable()
	{
		okHolder.position = originalPos.position;
	}

}
