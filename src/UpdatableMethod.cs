/*
 * Pairs a component with a reflected method as a single value.
 */
using System.Reflection;
using UnityEngine;

public struct UpdatableMethod
{
    public Component component;
    public MethodInfo method;
}
