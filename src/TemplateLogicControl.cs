/*
 * A BaseUIControl whose Awake just calls the base Awake.
 */
using UnityEngine;

public class TemplateLogicControl : BaseUIControl
{
	// 覆盖基类的Awake
	new private void Awake()
	{
		base.Awake();
	}
}
