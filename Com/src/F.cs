/// <summary>
/// Declares eight members, W through Roman, with implicit values 0 to 7.
/// </summary>
public enum F
{
    W,
    WNoCol,
    Time,
    HideZero,
    HideOne,
    Char26,
    Zero3,
    Roman,
}
