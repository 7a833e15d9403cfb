/*
 * Declares a Unity component with no behaviour of its own.
 */
using UnityEngine;

public class NewSpawner : MonoBehaviour {

}
