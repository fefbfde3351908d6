/*
 * Tags its GameObject with an ObjDestroyType value set in the Inspector.
 */
using UnityEngine;

public class ObjDestroyPoolController : MonoBehaviour {

	public ObjDestroyType type;
}
