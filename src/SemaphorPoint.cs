/*
 * Marks a route point as a semaphore for one travel direction.
 */
using UnityEngine;

public class SemaphorPoint : MonoBehaviour
{
	public bool forward;
}
