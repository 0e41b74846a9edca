/*
 * Declares a MonoBehaviour with no members, so attaching it adds nothing.
 */
using UnityEngine;

public class B1 : MonoBehaviour {
}
