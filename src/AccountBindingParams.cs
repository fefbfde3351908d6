/*
 * A BindingParams subclass that holds serialized, private references to the account screen's item
 * rows, medal table and labels, buttons, level-up object and double-reward sprites. Because the
 * fields are non-public instance fields of this type, BindingParams.GetFieldByName can return them
 * by field name.
 */
using System;
using UnityEngine;

[Serializable]
public class AccountBindingParams : BindingParams
{
    // Logic的动态属性
    [SerializeField]
    GameObject BaseAward;
    [SerializeField]
    Transform AwarMedal;
    [SerializeField]
    AccoutItem[] AccoutList;
    [SerializeField]
    AccoutBaseItem[] AccoutBaseList;
    [SerializeField]
    AccoutMaterialItem[] AccoutMaterailList;
    [SerializeField]
    UIButton ButtonStrent;
    [SerializeField]
    UIButton ButtonBack;
    [SerializeField]
    UIButton ButtonBattle;
    [SerializeField]
    UITable Medal;
    [SerializeField]
    UILabel[] CountMedal;
    [SerializeField]
    GameObject LevelUpAni;
    [SerializeField]
    GameObject[] DoubleSprite;
}
