/*
 * Declares an empty panel component with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class SuccessPanelController : MonoBehaviour {
}
