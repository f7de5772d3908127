/*
 * An empty component with no fields and no methods.
 */
using UnityEngine;

public class EveryplayController : MonoBehaviour
{
}
