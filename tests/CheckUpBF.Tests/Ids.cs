using System;
using System.Collections.Generic;

// Ids for the rows the tests write: random within the range a test asks, and never within 20 of one drawn
// before in the run, as the tests add offsets to their ids and one database keeps every test's rows.
static class Ids
{
    static readonly Random rnd = new Random();
    static readonly List<int> drawn = new List<int>();

    public static int Draw(int from, int span)
    {
        lock (drawn)
        {
            int id;
            do id = from + rnd.Next(span); while (drawn.Exists(d => Math.Abs(d - id) <= 20));
            drawn.Add(id);
            return id;
        }
    }
}
