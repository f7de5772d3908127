/*
 * An empty component, added to AppearChara's object and stored as its setting.
 */
using UnityEngine;

public class PcSetting : MonoBehaviour
{
}
