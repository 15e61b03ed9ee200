/*
 * Marks a field for the data-serializable editor and carries per-field options: inline editing, an
 * optional factory type, display name, editability, visibility, and default values for each value
 * kind.
 */
using UnityEngine;
using System;

[System.AttributeUsage(System.AttributeTargets.Field)]
public class DataSerializable : System.Attribute
{
	public bool inlineEditing = true;
	public Type factory;
	public string editorName;
	public bool editable = true;
	public bool visible = true;
	public int defaultValueInt = 0;
	public float defaultValueFloat = 0;
	public string defaultValueString;
	public float defaultValueV1 = 0;
	public float defaultValueV2 = 0;
	public float defaultValueV3 = 0;
}
