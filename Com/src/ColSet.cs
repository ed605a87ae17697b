/// <summary>
/// Declares four members, R, G, B and A, with implicit values 0 to 3.
/// </summary>
public enum ColSet
{
    R,
    G,
    B,
    A,
}
