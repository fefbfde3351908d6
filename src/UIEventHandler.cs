using UnityEngine;

/// <summary>
/// Click relay of the login screen's buttons: a subclass on the button calls onClick with its
/// GameObject when NGUI sends it OnClick, and the login controller adds its handlers to onClick.
/// </summary>
public class UIEventHandler : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;
}
