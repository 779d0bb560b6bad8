/*
 * Has no members; it serves only as a component type to look up.
 */
using UnityEngine;

public class StateHandler : MonoBehaviour
{
}
