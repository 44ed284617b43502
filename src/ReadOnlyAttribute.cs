/*
 * Marker attribute for fields, used as [ReadOnly]; it carries no data or behaviour of its own.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field, Inherited = true)]
public class ReadOnlyAttribute : PropertyAttribute
{
}
