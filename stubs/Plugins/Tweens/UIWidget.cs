// Stands in for NGUI's UIWidget: the game only names it in [RequireComponent], so it is an empty component.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
}
