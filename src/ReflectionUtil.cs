/*
 * Calls a named public instance method on a target object by reflection, discarding or returning
 * its result; nothing is called when the type or target is null.
 */
using System;
using System.Reflection;
using UnityEngine;

public class ReflectionUtil
{
    public static void InvokeMember(Type typeLogic, string member, object target, object[] args)
    {
        if(typeLogic != null && target != null)
        {
            // Type.InvokeMember throws MissingMethodException when no public instance method
            // matches the name and arguments. An exception inside the called method comes back
            // wrapped in TargetInvocationException.
            typeLogic.InvokeMember(member,
                  BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public,
                  null, target, args);
        }
    }

    public static object InvokeValueMember(Type typeLogic, string member, object target, object[] args)
    {
        object returnobj = null;
        if (typeLogic != null && target != null)
        {
            returnobj = typeLogic.InvokeMember(member,
                  BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public,
                  null, target, args);
        }
        return returnobj;
    }
}
