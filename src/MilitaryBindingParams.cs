/*
 * Inspector bindings for the military interface: lists of property objects, a main property with a
 * level label and border, and sub properties with name, value and border. The fields are private
 * and serialized, and Set does nothing.
 */
using UnityEngine;

public class MilitaryBindingParams : BindingParams
{
    [SerializeField]
    private GameObject[] Propertys;
}


public class MilitaryItemBinding : BindingParams
{
    [SerializeField]
    private GameObject MainProperty;
    [SerializeField]
    private GameObject[] SubProperty;
}

public class MilitaryMainPropertyBinding : MonoBehaviour
{
    [SerializeField]
    private UILabel PropertyLevel;
    [SerializeField]
    private UISprite PropertyBorder;
}

public class MilitarySubPropertyBinding : BindingParams
{
    [SerializeField]
    private UILabel PropertyName;
    [SerializeField]
    private UILabel ProperrtValue;
    [SerializeField]
    private UISprite PropertyBorder;

    public void Set()
    {

    }
}
