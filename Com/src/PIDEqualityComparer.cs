/*
 * Compares PID values by ClockSeqAndNode and Time, and hashes those same two members, so PIDs that
 * compare equal also hash alike.
 */
using System.Collections.Generic;
using Com.BradeRio.MoeOfLegends.GameServer.Protocol;

public sealed class PIDEqualityComparer : IEqualityComparer<PID>
{
  public PIDEqualityComparer()
  {
  }

  public bool Equals(PID left, PID right)
  {
    return left.ClockSeqAndNode == right.ClockSeqAndNode && left.Time == right.Time;
  }

  public int GetHashCode(PID id)
  {
    return HashHelper.GetHashCode(id.ClockSeqAndNode, id.Time);
  }
}
