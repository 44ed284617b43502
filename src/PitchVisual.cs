/*
 * Declares an empty MonoBehaviour component with no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class PitchVisual : MonoBehaviour {


}
