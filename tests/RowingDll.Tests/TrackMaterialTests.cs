/*
 * Checks that TrackMaterialFactory finds its materials among its children by type, reports
 * children without a material or with a repeated type while still serving the first of each type,
 * and that the water material sets its wave offset from the clock.
 */
using UnityEngine;
using Xunit;

public class TrackMaterialTests : SceneTest
{
    [Fact]
    public void FactoryHandsOutTheMaterialOfEachTypeFoundInTheScene()
    {
        // Earlier tests destroy their factories in Dispose, so none is available before Materials
        // runs.
        Assert.False(TrackMaterialFactory.IsAvailable());
        TrackMaterialFactory factory = Materials();

        Assert.Same(factory, TrackMaterialFactory.Instance);
        Assert.True(TrackMaterialFactory.IsAvailable());
        Assert.IsType<TrackMaterial>(factory.GetMaterial(TrackMaterialType.Default));
        Assert.IsType<TrackMaterialWater>(factory.GetMaterial(TrackMaterialType.River));
        // Nothing is reported when every child has a material and no type repeats.
        Assert.Equal("", errors.ToString());
    }

    [Fact]
    public void ChildWithoutMaterialAndSecondChildOfATypeAreReportedAndTheRestServed()
    {
        TrackMaterialFactory factory = Materials();
        new GameObject("Empty").transform.parent = factory.transform;
        Child<TrackMaterial>(factory.gameObject, "Second Default");

        // The first child of a type is served, and the later "Second Default" is only reported.
        Assert.Equal("Default", factory.GetMaterial(TrackMaterialType.Default).name);
        Assert.Equal("River", factory.GetMaterial(TrackMaterialType.River).name);
        Assert.Contains("The child 'Empty' doesn't contain an 'TrackMaterial' component", errors.ToString());
        Assert.Contains("Duplicated track material type 'Default' in child 'Second Default'", errors.ToString());
    }

    [Fact]
    public void WaterMaterialSetsItsWaveOffsetFromItsSpeedAndTheTime()
    {
        TrackMaterialWater water = (TrackMaterialWater)Materials().GetMaterial(TrackMaterialType.River);
        // Only realtimeSinceStartup is set and Time.time stays 0, so the non-zero offset shows
        // that the wave offset is taken from realtimeSinceStartup.
        Time.realtimeSinceStartup = 12f;

        water.DynamicMaterial();

        Assert.True(new Vector4(0.8f, 0.6f, 0, 0) == water.material.GetVector("_WaveOffset"));
    }
}
