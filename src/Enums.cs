/// <summary>
/// Ad placements; AdsManager maps each one to the mediation placement key.
/// </summary>
public enum PlacementName
{
    DAYOVER,
    GAMEOVER,
    BACKTOMENU,
    GHOSTMODE
}

public enum DieReason
{
    Bat,
    MRMEAT
}

/// <summary>
/// Names passed to MrMeatBehaviour.AddNoise, which takes the noise name as a string.
/// </summary>
public static class NoiseType
{
    public const string emmited = "emmited";
}
