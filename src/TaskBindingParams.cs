/*
 * Holds inspector references to a task table and a time-left label.
 */
using UnityEngine;

public class TaskBindingParams : BindingParams {
    [SerializeField]
    Transform TaskTable;
    [SerializeField]
    UILabel TimeLeft;


}
