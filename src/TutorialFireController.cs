/*
 * Overrides the tutorial state hook but only passes it to the base.
 */
using UnityEngine;

public class TutorialFireController : TutorialMonoBehaviour
{
	protected override void OnTutorialStateChange(TutorialManager.TutorialState state)
	{
		base.OnTutorialStateChange(state);

	}
}
