/*
 * Minimal immutable two-item pair with a Create helper that infers types; inside EvneZo these
 * names take precedence over System.Tuple.
 */
using System;

namespace EvneZo
{
  internal static class Tuple
  {
    internal static Tuple<T1, T2> Create<T1, T2>(T1 item1, T2 item2)
    {
      return new Tuple<T1, T2>(item1, item2);
    }
  }

  internal class Tuple<T1, T2>
  {
    public T1 Item1 { get; private set; }
    public T2 Item2 { get; private set; }

    public Tuple(T1 item1, T2 item2)
    {
      Item1 = item1;
      Item2 = item2;
    }
  }
}
