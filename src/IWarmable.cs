/// <summary>
/// Something a fire warms while it is inside the fire's trigger.
/// </summary>
public interface IWarmable
{
    /// <summary>True while the fire near it burns.</summary>
    void Warm(bool state);
}
