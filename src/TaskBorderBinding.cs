/*
 * Holds inspector references to a chat panel and a social panel.
 */
using UnityEngine;

public class TaskBorderBinding : BindingParams
{
    [SerializeField]
    protected GameObject ChatPanel;
    [SerializeField]
    protected GameObject SocialPanel;
}
