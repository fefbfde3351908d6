/*
 * A BindingParams subclass that holds private references to one medal's icon sprite, border and
 * light objects, which GetFieldByName can return by field name.
 */
using System;
using UnityEngine;

[Serializable]
public class AccountMedalBinding : BindingParams
{
    [SerializeField]
    UISprite Icon;
    [SerializeField]
    GameObject Border;
    [SerializeField]
    GameObject LightSprite;
}
