/*
 * xUnit tests fix the layered behaviour of HierarchicalDictionary: reads fall through the local
 * table to the Parent chain, while writes, Add, Remove and Clear touch only the local table.
 * CreateParent and CreateChild build a shared fixture where the child shadows a, inherits b and
 * adds c. ToDictionary flattens any DictionaryEntry sequence so merged views compare as plain
 * dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using WelveTec.Envalidate.Collections;
using Xunit;

namespace WelveTec.Envalidate.Tests
{
    public class HierarchicalDictionaryTests
    {
        /// <summary>
        /// With CreateParent as parent, this child shadows a, inherits b and owns c.
        /// </summary>
        private static HierarchicalDictionary CreateChild(HierarchicalDictionary parent)
        {
            HierarchicalDictionary child = new HierarchicalDictionary();
            child.Parent = parent;
            child["a"] = "child a";
            child["c"] = "child c";
            return child;
        }

        private static HierarchicalDictionary CreateParent()
        {
            HierarchicalDictionary parent = new HierarchicalDictionary();
            parent["a"] = "parent a";
            parent["b"] = "parent b";
            return parent;
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so a merged view yielding a shadowed key twice
        /// fails here instead of being silently overwritten.
        /// </summary>
        private static Dictionary<object, object> ToDictionary(IEnumerable entries)
        {
            Dictionary<object, object> result = new Dictionary<object, object>();
            foreach (DictionaryEntry entry in entries)
            {
                result.Add(entry.Key, entry.Value);
            }
            return result;
        }

        [Fact]
        public void LayeredLookupReadsLocalThenParentAndWritesLocally()
        {
            HierarchicalDictionary parent = CreateParent();
            HierarchicalDictionary child = CreateChild(parent);

            Assert.Equal("child a", child["a"]);
            Assert.Equal("parent b", child["b"]);
            Assert.Null(child["z"]);
            Assert.True(child.Contains("b"));
            Assert.False(child.ContainsLocal("b"));
            Assert.False(child.Contains("z"));
            // Count spans the merged view: local a and c plus the parent's unshadowed b gives 3,
            // while CountLocal sees only a and c.
            Assert.Equal(3, child.Count);
            Assert.Equal(2, child.CountLocal);

            // Indexer writes land in the child's own table, so the parent keeps its b.
            child["b"] = "child b";
            Assert.Equal("child b", child["b"]);
            Assert.Equal("parent b", parent["b"]);
        }

        [Fact]
        public void MergedViewGivesLocalEntriesAndUnshadowedParentEntries()
        {
            HierarchicalDictionary child = CreateChild(CreateParent());
            Dictionary<object, object> expected = new Dictionary<object, object>();
            expected.Add("a", "child a");
            expected.Add("b", "parent b");
            expected.Add("c", "child c");

            // Every merged surface must give the same three entries: GetAllItems, the enumerator,
            // foreach, Keys, Values and CopyTo.
            Assert.Equal(expected, ToDictionary(child.GetAllItems()));
            Assert.Equal(expected, ToDictionary(child));
            Dictionary<object, object> fromForeach = new Dictionary<object, object>();
            foreach (DictionaryEntry entry in child)
            {
                fromForeach.Add(entry.Key, entry.Value);
            }
            Assert.Equal(expected, fromForeach);
            Assert.True(new ArrayList(child.Keys).Contains("b"));
            Assert.True(new ArrayList(child.Values).Contains("parent b"));
            DictionaryEntry[] copy = new DictionaryEntry[3];
            child.CopyTo(copy, 0);
            Assert.Equal(expected, ToDictionary(copy));
        }

        [Fact]
        public void LocalEditsNeverChangeTheParent()
        {
            HierarchicalDictionary parent = CreateParent();
            HierarchicalDictionary child = CreateChild(parent);

            // Add succeeds because b is only inherited, not local.
            child.Add("b", "child b");
            Assert.Equal("child b", child["b"]);
            // Still 3: the local b hides the inherited one instead of adding a fourth key.
            Assert.Equal(3, child.Keys.Count);
            Assert.True(new ArrayList(child.Values).Contains("child b"));
            DictionaryEntry[] copy = new DictionaryEntry[3];
            child.CopyTo(copy, 0);
            Assert.Equal("child b", ToDictionary(copy)["b"]);

            // Removing the local a uncovers the parent's a rather than making the key vanish.
            child.Remove("a");
            Assert.Equal("parent a", child["a"]);
            // Clear empties only the local table; the parent still holds its two entries.
            child.Clear();
            Assert.Equal("parent b", child["b"]);
            Assert.Equal(2, parent.CountLocal);
        }

        [Fact]
        public void WithoutParentOnlyTheLocalTableCounts()
        {
            HierarchicalDictionary dictionary = new HierarchicalDictionary();
            dictionary["a"] = 1;

            Assert.Null(dictionary["z"]);
            Assert.False(dictionary.Contains("z"));
            int count = dictionary.Count;
            Assert.Equal(1, count);
            // Assert.Single demands exactly one merged entry and returns it.
            Assert.Equal(1, Assert.Single(ToDictionary(dictionary)).Value);
        }

        [Fact]
        public void ThreeLevelChainReachesTheGrandparent()
        {
            HierarchicalDictionary grandparent = new HierarchicalDictionary();
            grandparent["g"] = "grandparent g";
            HierarchicalDictionary parent = CreateParent();
            parent.Parent = grandparent;
            HierarchicalDictionary child = CreateChild(parent);

            Assert.Equal("grandparent g", child["g"]);
            Assert.True(child.Contains("g"));
            // 4 = child's a and c, parent's b, grandparent's g; the parent's a stays shadowed.
            Assert.Equal(4, child.Count);
            Assert.Equal("grandparent g", child.GetAllItems()["g"]);
        }

        [Fact]
        public void AddOfALocalKeyThrows()
        {
            HierarchicalDictionary child = CreateChild(CreateParent());

            // Add rejects a key already in the local table and leaves its value untouched.
            Assert.Throws<ArgumentException>(() => child.Add("a", "again"));
            Assert.Equal("child a", child["a"]);
        }
    }
}
