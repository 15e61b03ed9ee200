/// <summary>
/// Every type gets the same shared default generator; the argument is not read.
/// </summary>
public class TrackPointGeneratorFactory
{
    private static TrackPointGeneratorDefault generatorDefault = new TrackPointGeneratorDefault();

    public static TrackPointGenerator GetGenerator(TrackPointGeneratorType type)
    {
        return generatorDefault;
    }
}
