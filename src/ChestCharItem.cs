/*
 * Component that only exposes a CharItem slot for a chest entry.
 */
using UnityEngine;

public class ChestCharItem : MonoBehaviour
{
	public CharItem charItem;
}
