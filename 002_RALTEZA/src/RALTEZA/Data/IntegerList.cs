using System.Collections.Generic;

namespace RALTEZA.Data
{
    /// <summary>
    /// The ids checked in one of a project's multi-select lists (counties, cities, managers, ...),
    /// as InsertProject and UpdateProject take them.
    /// </summary>
    public class IntegerList : List<int>
    {
        public IntegerList(int[] items) : base(items)
        {
        }
    }
}
