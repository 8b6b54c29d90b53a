/// <summary>
/// The 2D effects EffectController makes.
/// </summary>
public enum Effect2DType { MoveIcon, PickupProgress }

/// <summary>
/// Arguments of a 2D effect; each effect casts them to its own args class.
/// </summary>
public interface IEffect2DArgs
{
    string Name { get; }
}
