/*
 * Holds a controls reference, a layer mask and drag state, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SpeedLeveler : MonoBehaviour
{
	public TrainUserControls controls;

	public LayerMask layers;

	private Vector3 lastMousePosition;

	private bool drag;
}
