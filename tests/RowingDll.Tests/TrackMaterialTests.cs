using UnityEngine;
using Xunit;

public class TrackMaterialTests : SceneTest
{
    [Fact]
    public void FactoryHandsOutTheMaterialOfEachTypeFoundInTheScene()
    {
        Assert.False(TrackMaterialFactory.IsAvailable());
        TrackMaterialFactory factory = Materials();

        Assert.Same(factory, TrackMaterialFactory.Instance);
        Assert.True(TrackMaterialFactory.IsAvailable());
        Assert.IsType<TrackMaterial>(factory.GetMaterial(TrackMaterialType.Default));
        Assert.IsType<TrackMaterialWater>(factory.GetMaterial(TrackMaterialType.River));
        Assert.Equal("", errors.ToString());
    }
}
