/*
 * Checks seeded dice, the weighted index pick and colour-hex conversion against fixed numbers; the
 * dice checks share NDice's static seed list, so call order matters.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RulesTests
{
	[Fact]
	public void DiceGivesTheSameRollsForTheSameSeed()
	{
		// Each call reseeds a ten-element list, then makes eleven NextValue reads and one
		// SeededRange read, so both a cycle wrap and a range read get recorded.
		List<float> Rolls(int seed)
		{
			NDice.SetListForSeed(seed, 10);
			return Enumerable.Range(0, 12).Select(i => i == 11 ? NDice.SeededRange(0, 10) : NDice.NextValue).ToList();
		}
		// Seed 8 runs first so that seedList still holds seed 7's values when the index checks
		// below read it.
		List<float> c = Rolls(8), a = Rolls(7), b = Rolls(7);
		Assert.Equal(a, b);
		Assert.NotEqual(a, c);
		// The index moves before the read: element 1 first, element 0 last of a cycle.
		Assert.Equal(NDice.seedList[1], a[0]);
		Assert.Equal(NDice.seedList[0], a[9]);
		Assert.Equal(a[0], a[10]);
		// The range read takes element 2, and 0 to 10 is expected to floor to 0 through 9.
		Assert.Equal(Mathf.FloorToInt(NDice.seedList[2] * 9.999f), a[11]);
	}

	[Fact]
	public void DiceRangesStayInsideAndEmptyRangesGiveTheStart()
	{
		NDice.SetListForSeed(3);
		for (int i = 0; i < 200; i++)
		{
			int r = NDice.RegularRange(2, 5);
			// The upper bound is exclusive, so 2 to 5 yields only 2, 3 or 4.
			Assert.InRange(r, 2, 4);
		}
		Assert.Equal(4, NDice.RegularRange(4, 4));
		Assert.True(NDice.Roll(100));
		Assert.False(NDice.Roll(0));
	}

	[Fact]
	public void WeightedPickNeverTakesAZeroWeight()
	{
		int[] counts = new int[3];
		for (int i = 0; i < 3000; i++) counts[NRandomWeight.GetRandomWeightedIndex(new[] { 0, 1, 3 })]++;
		Assert.Equal(0, counts[0]);
		// Weights 1 and 3 give index 2 an expected 2250 of 3000 picks; the band allows for chance.
		Assert.InRange(counts[2], 2000, 2500);
		Assert.Equal(1, NRandomWeight.GetRandomWeightedIndex(new[] { 0, 5 }));
	}

	[Fact]
	public void ColourHexGoesBothWays()
	{
		// The alpha of 10 is dropped from the six-digit hex.
		Assert.Equal("FF8000", KJColor.ColorToHex(new Color32(255, 128, 0, 10)));
		Color32 c = KJColor.HexToColor("FF8000");
		Assert.Equal((255, 128, 0, 255), (c.r, c.g, c.b, c.a));
	}
}
