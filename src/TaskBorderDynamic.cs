using UnityEngine;

/// <summary>
/// The lobby's task/social border logic, added by name by TaskBorderLogicControl to the
/// CommonUI/SocialBorderDynamic prefab. The control calls nothing on it: it only has to exist.
/// </summary>
public class TaskBorderDynamic : MonoBehaviour
{
}
