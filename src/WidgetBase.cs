/*
 * Base of the small UI parts that pages place in their lists (stage cells, save slots).
 */
using UnityEngine;

public class WidgetBase : MonoBehaviour
{
}
