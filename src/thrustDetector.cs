/*
 * Declares a component with no members, adding no behavior itself.
 */
using UnityEngine;

public class thrustDetector : MonoBehaviour {
}
