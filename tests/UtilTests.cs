/*
 * Tests the list helpers from the Fenbemex extension namespaces on a reset engine loop.
 * InstantiateList clones rows from a hidden template inside begin and end blocks, reuses its
 * clones and hides the ones a block did not ask for. SkipWhere builds its result list at once, and
 * HOrderBy and its descending form keep equal keys in their input order.
 */
using System.Collections.Generic;
using Fenbemex.ExMethod.Collection;
using Fenbemex.ExMethod.IOSSafeLinq;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The in-house list helpers that the scroll lists and the formation and pet panels rest on.
    /// </summary>
    public class UtilTests : System.IDisposable
    {
        public UtilTests()
        {
            EngineLoop.Reset();
        }

        public void Dispose()
        {
            EngineLoop.Reset();
        }

        [Fact]
        public void instantiateListReusesItsClonesAndHidesTheOnesABlockDidNotUse()
        {
            Transform parent = new GameObject("grid").transform;
            Transform template = new GameObject("row").transform;
            template.parent = parent;
            // The template starts hidden, and the clones must still come out active.
            template.gameObject.SetActive(false);
            InstantiateList<Transform> rows = new InstantiateList<Transform>(template);

            rows.BeginCreateBlock();
            // The first block makes three clones under the template's parent.
            Transform first = rows.Create();
            rows.Create();
            rows.Create();
            rows.EndCreateBlock();

            Assert.Equal(3, rows.Count);
            Assert.Equal(parent, first.parent);
            Assert.True(first.gameObject.activeSelf);

            rows.BeginCreateBlock();
            // The second block asks for one row and gets back the first clone instead of a new
            // one.
            Transform again = rows.Create();
            rows.EndCreateBlock();

            Assert.Same(first, again);
            // Unused clones are kept, so Count stays 3 while usedCount is 1 and rows 1 and 2 are
            // hidden.
            Assert.Equal(3, rows.Count);
            Assert.Equal(1, rows.usedCount);
            Assert.True(rows[0].gameObject.activeSelf);
            Assert.False(rows[1].gameObject.activeSelf);
            Assert.False(rows[2].gameObject.activeSelf);
            Assert.False(template.gameObject.activeSelf);
        }

        [Fact]
        public void skipWhereDropsTheMatchesAtOnceAndHOrderByKeepsTheOrderOfEqualKeys()
        {
            int[] slots = { 5, 0, 3, 0, 1 };
            List<int> filled = slots.SkipWhere(m => m == 0);
            // Changing the source after the call leaves the list alone, so the filtering has
            // already been done.
            slots[0] = 0;
            Assert.Equal(new[] { 5, 3, 1 }, filled);

            string[] names = { "b1", "a1", "b2", "a2" };
            // "b1" comes before "b2" and "a1" before "a2" in both orders, so equal keys keep their
            // input order.
            Assert.Equal(new[] { "a1", "a2", "b1", "b2" }, names.HOrderBy(m => m[0]));
            Assert.Equal(new[] { "b1", "b2", "a1", "a2" }, names.HOrderByDescending(m => m[0]));
        }
    }
}
