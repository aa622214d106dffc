/*
 * Tests the Util list helpers, the kerning dictionary and glyph kerning by calling them directly,
 * with no game running. The assembly attribute makes xUnit run all tests one after another, which
 * matters because Play swaps Console.Out and sets environment variables for the whole process.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The rules the jobs rest on, through the game's own helpers.
public class RuleTests {

	[Fact]
	public void UtilPicksInRangeShufflesEveryElementAndHandlesEdges() {
		var list = new List<int> { 1, 2, 3, 4, 5 };
		// 200 draws only check that each pick is a member of the list.
		for (int i = 0; i < 200; i++) Assert.Contains(Util.PickRandom(list), list);
		// Sorting the shuffled result back to the original shows that the shuffle is a
		// permutation: nothing is lost or duplicated.
		Assert.Equal(list, Util.Shuffle(list).OrderBy(x => x));
		Assert.Equal(list, Util.ShuffleSeeded(list).OrderBy(x => x));
		// The source still has its original order, so neither shuffle reordered it in place.
		Assert.Equal(new List<int> { 1, 2, 3, 4, 5 }, list);
		Assert.Empty(Util.Shuffle(new List<int>()));
		// An empty list gives these sentinels rather than throwing.
		Assert.Equal(-10000000, Util.Max(new List<int>()));
		Assert.Equal(10000000, Util.Min(new List<int>()));
		Assert.Equal(5, Util.Max(list));
		Assert.Equal(1, Util.Min(list));
		// Zero counts as positive here.
		Assert.Equal(1f, Util.Sign(0f));
		Assert.Equal(-1f, Util.Sign(-0.5f));
		// TakeRandom removes the item it returns, and the values are distinct, so the list drops
		// from 5 to 4 and no longer holds it.
		var taken = Util.TakeRandom(list);
		Assert.Equal(4, list.Count);
		Assert.DoesNotContain(taken, list);
	}

	[Fact]
	public void SerializedDictionaryWipesUnequalListsAndGlyphKerningDefaultsToZero() {
		var kerning = new KerningDictionary();
		kerning.Set(65, 0.5f);
		// Setting an existing key replaces its value instead of adding a second entry.
		kerning.Set(65, 0.25f);
		Assert.Equal(1, kerning.Count);
		var glyph = new TGlyph(new Rect(0f, 0f, 1f, 1f), 0f, 0f, 1f);
		// A glyph with no kerning dictionary answers 0 for any character.
		Assert.Equal(0f, glyph.GetKerning(65));
		glyph.kerning = kerning;
		Assert.Equal(0.25f, glyph.GetKerning(65));
		Assert.Equal(0f, glyph.GetKerning(66));
		kerning.Remove(65);
		Assert.Equal(0, kerning.Count);

		var broken = new KerningDictionary();
		// Reflection plants two keys with no matching values, so the keys and values lists differ
		// in length.
		typeof(SerializedDictionary<int, float>).GetField("keys", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(broken, new List<int> { 1, 2 });
		// Because of that mismatch the dictionary is emptied, and even the new entry is not kept.
		broken.Set(3, 1f);
		Assert.False(broken.TryGetValue(3, out var value));
		Assert.Equal(0, broken.Count);
	}
}
