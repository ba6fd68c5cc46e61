/*
 * Checks three public helpers. DamageModel.Layer scales a hit's damage types by a factor into a
 * sums array. The affix codec encodes rows that decode back equal field by field. The HUD bar
 * length follows a rule of 32 pixels per 25 of max.
 */
using System.Linq;
using PassiveTree;
using Xunit;

public class PublicCallsTests
{
	[Fact]
	public void LayerAddsEachTypeOfTheHitTimesTheFactorInAllsOrder()
	{
		var d = new HitData.DamageTypes { m_blunt = 10, m_fire = 5 };
		var sums = DamageModel.Layer(ref d, new float[DamageModel.Count], 2f);
		// Blunt 10 and fire 5 at factor 2 land at indices 0 and 5 as 20 and 10. Every other type
		// stays 0.
		Assert.Equal(new float[] { 20, 0, 0, 0, 0, 10, 0, 0 }, sums);
	}

	[Fact]
	public void EncodedRowsDecodeEqualAndHasFindsAStoredStat()
	{
		var rows = new[]
		{
			new ItemAffixCodec.Row { Source = "Affix", Mod = new Mod { Stat = Stat.Health, Value = 12.5f, Form = Form.Inc }, Resource = Subject.OfEitr },
			new ItemAffixCodec.Row { Source = "Stat", Mod = Mod.Tag("fire", 3f) },
		};
		var item = new ItemDrop.ItemData();
		item.m_customData[ItemAffixes.Key] = ItemAffixCodec.Encode(rows);

		var back = ItemAffixCodec.Decode(item.m_customData[ItemAffixes.Key]);
		System.Func<ItemAffixCodec.Row, object> fields = r => (r.Source, r.Stat, r.Value, r.Mod.Form, r.Mod.Key, r.Resource);
		Assert.Equal(rows.Select(fields), back.Select(fields));
		Assert.True(ItemAffixes.Has(item, Stat.Health));
		Assert.False(ItemAffixes.Has(item, Stat.Stamina));
	}

	[Fact]
	public void ABarIs32PixelsForEach25OfItsMax()
	{
		// At 32 pixels per 25, a max of 100 gives 128 and a max of 50 gives 64.
		Assert.Equal((128f, 64f), (HudBars.Length(100), HudBars.Length(50)));
	}
}
