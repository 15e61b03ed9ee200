/*
 * Edits one Segment in the scene by plugging segmentGenerator and SegmentFactory into the base
 * class's encodedData and proxy-object handling.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SegmentGeneratorEditorBehavior : DataSerializableBehavior {

	public Segment segmentGenerator;

	public override IDataSerializableFactory GetFactory()
	{
		return SegmentFactory.Instance;
	}

	public override IDataSerializable GetDataSerializable()
	{
		return segmentGenerator;
	}

	public override void SetDataSerializable(IDataSerializable dataSerializable)
	{
		segmentGenerator = (Segment)dataSerializable;
	}

	public void RemoveProxyGameObjects()
	{
		// Removes the array children that CreateProxyGameObjects made, found by the same display
		// names.
		foreach(DataSerializableArrayInfo info in ReflectionUtils.GetArrayFields(segmentGenerator))
		{
			Transform child = transform.Find(info.niceFieldName);
			if(child != null) DestroyImmediate(child.gameObject);
		}
	}
}
