/*
 * Two attribute types give float fields a label and a slider range. GUIAutoGenerator uses
 * reflection to read a target's public fields once, when it is constructed, and caches each
 * field's current value as text. Each GenerateSettingGUI call then draws a label, a text box and a
 * slider for every cached field, and writes values typed or dragged back into the target. The
 * cached text array runs parallel to the field array, so both must keep the same order.
 */
using System;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
public class GUIAutoAttribute : Attribute
{
    /// <summary>
    /// Label text drawn before the field's text box.
    /// </summary>
    public string name;
    public GUIAutoAttribute(string name)
    {
        this.name = name;
    }
}

public class GUIAutoAttributeFloat : GUIAutoAttribute
{
    /// <summary>
    /// Lower and upper bounds passed straight to the slider.
    /// </summary>
    public float min;
    public float max;
    public GUIAutoAttributeFloat(string name,float min, float max) : base(name)
    {
        this.min = min;
        this.max = max;
    }
}

public class GUIAutoGenerator
{
    private object mTarget;
    private FieldInfo[] mFieldInfos;
    private string[] mLastInputs;

    public GUIAutoGenerator(object target)
    {
        mTarget = target;
        Type type = target.GetType();
        // Type.GetFields with no flags returns only public instance and static fields, so private
        // fields get no row.
        mFieldInfos = type.GetFields();

        // Holds the text shown in each box between frames, so a half-typed entry that does not
        // parse yet, such as "1.", survives instead of being redrawn from the field's value.
        mLastInputs = new string[mFieldInfos.Length];
        for (int i = 0,imax = mFieldInfos.Length; i < imax; ++i)
        {
            FieldInfo fi = mFieldInfos[i];
            mLastInputs[i] = fi.GetValue(mTarget).ToString();
        }
    }

    public void GenerateSettingGUI()
    {
        for (int i = 0,imax = mFieldInfos.Length; i < imax; ++i)
        {
            FieldInfo fieldInfo = mFieldInfos[i];
            var attr = fieldInfo.GetCustomAttributes(typeof(GUIAutoAttributeFloat), true);

            GUIAutoAttributeFloat guiAutoAttrFloat = null;
            if (attr.Length > 0)
            {
                // AllowMultiple permits several attributes on one field, but only the first one
                // returned is used.
                guiAutoAttrFloat = (GUIAutoAttributeFloat)attr[0];
            }
            else //没有指定属性的自动绘制为float，float.MinValue为不设范围
            {
                // With no attribute the slider spans half of the float range on each side, so dragging
                // it jumps by huge amounts.
                guiAutoAttrFloat = new GUIAutoAttributeFloat(fieldInfo.Name, float.MinValue / 2f, float.MaxValue / 2f);
            }

            GUILayout.BeginHorizontal();

            GUILayout.Label(guiAutoAttrFloat.name + ": ", GUILayout.ExpandWidth(false));

            string input = GUILayout.TextField(mLastInputs[i]);
            float outputVal = 0f;
            try
            {
                // When the text does not parse, the field keeps its old value and the exception
                // message appears beside the box; the raw text is still stored below.
                outputVal = System.Convert.ToSingle(input);
                fieldInfo.SetValue(mTarget, outputVal);
            }
            catch (Exception e)
            {
                GUILayout.Label(e.Message,GUILayout.ExpandWidth(false));
            }
            mLastInputs[i] = input;

            GUILayout.EndHorizontal();

            // The slider reads the field after the text box may have set it, so a valid typed
            // value moves the slider in the same frame.
            float val = (float)fieldInfo.GetValue(mTarget);
            float newVal = GUILayout.HorizontalSlider(val, guiAutoAttrFloat.min, guiAutoAttrFloat.max);

            if (val != newVal)
            {
                fieldInfo.SetValue(mTarget, newVal);
                // On frames where the slider moved, the stored text is replaced with the new value.
                mLastInputs[i] = newVal.ToString();
            }
        }
    }
}
