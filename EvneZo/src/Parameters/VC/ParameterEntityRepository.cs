/*
 * Supplies paged item loaders per parameter level, backed by RPC calls on a session; a caller gets
 * a loader for a level and calls it with a start string and a direction.
 */
namespace EvneZo.Parameters.VC
{
    using System.Linq;
    using MSC.VC.Common;
    using Bramelio.LongList;
    using CIA_CSS;
    using EvneZo.VC;
using System;
using System.Collections.Generic;

    internal class ParameterEntityRepository : IParameterEntityRepository
    {
        private ICSS_Session _session;

        /// <summary>
        /// Levels without a registered loader give the null default, so callers must check before
        /// invoking.
        /// </summary>
        public Func<string, Direction, IEnumerable<IItem>> GetLoader(ParameterLevel level)
        {
            return _cb_map.GetOrDefault(level, null);
        }

        private readonly Dictionary<ParameterLevel, Func<string, Direction, IEnumerable<IItem>>> _cb_map = new Dictionary<ParameterLevel, Func<string, Direction, IEnumerable<IItem>>>();


        /// <summary>
        /// Only Location and Division get loaders; every other level has none.
        /// </summary>
        public ParameterEntityRepository(ICSS_Session session)
        {
            _session = session;
            _cb_map[ParameterLevel.Location] = GetLocations;
            _cb_map[ParameterLevel.Division] = GetUserDivisions;
        }

        private IEnumerable<IItem> GetLocations(string s, Direction dir)
        {
            // The direction goes to the RPC as 1 for forward and -1 otherwise, alongside the start
            // string.
            return GetEntitiesFromRpcResults(_session.CallRpcIList("BEHORXF1 HOSPLOC",
                                                                   new object[] { s, dir == Direction.Forward ? 1 : -1 }), dir);
        }

        private IEnumerable<IItem> GetUserDivisions(string s, Direction dir)
        {
            // Divisions come back in one call, so only the first forward request from an empty
            // start loads them; any later or backward page is empty, which keeps the list from
            // repeating.
            if (!string.IsNullOrEmpty(s) || dir != Direction.Forward)
            {
                return new IItem[0];
            }
            // Skip(1) drops the first row of the RPC result before parsing.
            return GetEntitiesFromRpcResults(_session.CallRpcIList("CIANBRPC DIVGET", new object[0]).Skip(1), dir);
        }

        private IEnumerable<IItem> GetEntitiesFromRpcResults(IEnumerable<string> results, Direction dir)
        {
            // Each non-empty row is split on '^' and rows with fewer than two pieces are dropped;
            // "12^Main" becomes Item("12", "Main") and extra pieces are ignored.
            IEnumerable<IItem> enumerable = from s in results
                                    where !string.IsNullOrEmpty(s)
                                    select s.Split('^') into strs
                                    where strs.Length >= 2
                                    select (IItem)new Item(strs[0], strs[1]);

            // Backward pages are reversed so the caller gets them in the order it walks.
            if (dir == Direction.Backward)
            {
                enumerable = enumerable.Reverse();
            }

            return enumerable;
        }
    }
}
