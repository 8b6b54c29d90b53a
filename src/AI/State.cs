namespace AI
{
    /// <summary>
    /// A creature's state; idle, run and death are also the names of its animation clips.
    /// </summary>
    public enum State { idle, patrol, run, attack, death }
}
