/*
 * A component with only a public parameterless constructor.
 */
using UnityEngine;

public class TrainMove : MonoBehaviour {

	public TrainMove () {}
}
