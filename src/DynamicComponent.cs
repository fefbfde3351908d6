/*
 * A base MonoBehaviour that, on first Awake, fills its own non-public fields from the
 * BindingParams on the same object. Fields whose names contain "dynamic" are filled with the value
 * of the BindingParams field named after the first underscore. Subclasses can override Init but
 * must keep calling it through this base to get the fill.
 */
using UnityEngine;
using System.Reflection;
using System;

public class DynamicComponent : MonoBehaviour
{
    [HideInInspector]
    public FieldInfo[] mFiledList;

    [HideInInspector]
    public BindingParams mParams;
    /// <summary>
    /// Guards Init so a repeated Awake does not fill the fields twice.
    /// </summary>
    protected bool bInit = false;

    protected void Awake()
    {
        if(!bInit)
        {
            Init();
        }
    }

    protected virtual void Init()
    {
        bInit = true;
        mParams = GetComponent<BindingParams>();
        onGetInstanceFiled();
        onUpdateInstanceFiled();
    }

    void onGetInstanceFiled()
    {
        Type type = this.GetType();
        // Runs on the runtime type, so the fields collected are those of the subclass.
        mFiledList = type.GetFields(BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance);
    }

    void onUpdateInstanceFiled()
    {
       if(mFiledList != null && mParams != null)
        {
            string proName = string.Empty;
            int index = 0;
            for(int i = 0; i < mFiledList.Length; ++i)
            {
                FieldInfo info = mFiledList[i];
                proName = info.Name;
                // Example: a field "dynamic_ButtonBack" is filled from the BindingParams field
                // "ButtonBack"; a name with no underscore looks up the whole name.
                if(proName.IndexOf("dynamic") == -1)
                {
                    continue;
                }
                index = proName.IndexOf("_");
                proName = info.Name.Substring(index + 1);
                object obj = mParams.GetFieldByName(proName);
                // A missing source field writes null; a value of the wrong type makes SetValue
                // throw ArgumentException.
                info.SetValue(this, obj);
            }
        }
    }
}
