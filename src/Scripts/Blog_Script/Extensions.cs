/*
 * Extension methods fetch an Animator, TextMesh or SpriteRenderer from a GameObject or Transform
 * by calling GetComponent on it, so each one returns null when the object has no such component.
 */
using UnityEngine;

internal static class Extensions
{
	public static Animator Animator(this GameObject gameObject)
	{
		return gameObject.GetComponent<Animator>();
	}

	public static TextMesh TextMesh(this GameObject gameObject)
	{
		return gameObject.GetComponent<TextMesh>();
	}

	public static SpriteRenderer SpriteRenderer(this GameObject gameObject)
	{
		return gameObject.GetComponent<SpriteRenderer>();
	}

	public static Animator Animator(this Transform transform)
	{
		return transform.GetComponent<Animator>();
	}

	public static TextMesh TextMesh(this Transform transform)
	{
		return transform.GetComponent<TextMesh>();
	}

	public static SpriteRenderer SpriteRenderer(this Transform transform)
	{
		return transform.GetComponent<SpriteRenderer>();
	}
}
