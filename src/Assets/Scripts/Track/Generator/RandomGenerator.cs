/// <summary>
/// A seeded float source: Init restarts the sequence from a seed it also stores, and Range scales
/// NextDouble into [min, max).
/// </summary>
public class RandomGenerator
{
    public int randomSeed;
    private System.Random random = new System.Random(0);

    public void Init(int randomSeed)
    {
        this.randomSeed = randomSeed;
        random = new System.Random(randomSeed);
    }

    public float Range(float min, float max)
    {
        return min + (max - min) * (float)random.NextDouble();
    }
}
