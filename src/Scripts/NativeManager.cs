/*
 * MonoBehaviour holding static loadTime 10 and refreshTime 45, plus public Inspector-serialized
 * and private Transform references.
 */
using UnityEngine;

public class NativeManager : MonoBehaviour
{
	public static float loadTime = 10f;

	public static float refreshTime = 45f;

	private Transform outScreenParent;

	public Transform scrollParent;

	public Transform currentParent;

	public Transform currentParent2;

	private Transform mainMenuHolder;
}
