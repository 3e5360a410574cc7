/*
 * Builds a two-level chain where the child overrides the parent's currency, then prints a shadowed
 * lookup, an inherited lookup, a missing lookup and the merged entries the child enumerates.
 */
using System;
using System.Collections;
using WelveTec.Envalidate.Collections;

namespace Example
{
    public class Program
    {
        public static void Main(string[] args)
        {
            HierarchicalDictionary parent = new HierarchicalDictionary();
            parent["country"] = "NZ";
            parent["currency"] = "NZD";

            HierarchicalDictionary child = new HierarchicalDictionary();
            child.Parent = parent;
            child["currency"] = "AUD";

            Console.WriteLine("currency (own key): " + child["currency"]);
            Console.WriteLine("country (parent's key): " + child["country"]);
            // A key held by neither level reads as null, so ?? supplies printable text.
            Console.WriteLine("region (neither holds it): " + (child["region"] ?? "null"));

            foreach (DictionaryEntry entry in child)
            {
                Console.WriteLine("merged: " + entry.Key + " = " + entry.Value);
            }
        }
    }
}
