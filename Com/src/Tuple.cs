using System;

/// <summary>
/// The game's own tuples (the Unity 4 runtime has no System.Tuple): plain holders whose items are
/// set after construction as well as through the constructor.
/// </summary>
public class Tuple<T1, T2>
{
	public T1 Item1;
	public T2 Item2;

	public Tuple() {}

	public Tuple(T1 item1, T2 item2)
	{
		Item1 = item1;
		Item2 = item2;
	}
}

public class Tuple<T1, T2, T3>
{
	public T1 Item1;
	public T2 Item2;
	public T3 Item3;

	public Tuple() {}

	public Tuple(T1 item1, T2 item2, T3 item3)
	{
		Item1 = item1;
		Item2 = item2;
		Item3 = item3;
	}
}

public class Tuple<T1, T2, T3, T4>
{
	public T1 Item1;
	public T2 Item2;
	public T3 Item3;
	public T4 Item4;

	public Tuple() {}

	public Tuple(T1 item1, T2 item2, T3 item3, T4 item4)
	{
		Item1 = item1;
		Item2 = item2;
		Item3 = item3;
		Item4 = item4;
	}
}
