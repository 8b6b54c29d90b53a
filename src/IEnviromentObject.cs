/// <summary>
/// Marks the old-style world objects with hit points (EnviromentObject, Rock, Tree).
/// </summary>
public interface IEnviromentObject
{
}
