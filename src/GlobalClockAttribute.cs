/*
 * Marker attribute for one field or property, inherited by subclasses, carrying no data.
 */
using System;
using UnityEngine;

[AttributeUsage ( AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false, Inherited = true )]
public class GlobalClockAttribute : PropertyAttribute { }
