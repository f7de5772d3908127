using UnityEngine;

public class tap2Player : MonoBehaviour
{
}
