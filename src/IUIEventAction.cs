/*
 * Action contract with one method, Excute, which runs against a Unity GameObject.
 */
using UnityEngine;
public interface IUIEventAction
{
	void Excute(GameObject go);
}
