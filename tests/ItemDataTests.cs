using System.Globalization;
using System.Linq;
using PassiveTree;
using Xunit;

[Collection("plug-in")]
public class ItemDataTests
{
	// The Stat enum has no fire-damage stat and no item affix reaches a hit yet, so the fire affix
	// is a tag mod named "fire" and only its read-back is checked.
	[Fact]
	public void AnItemGivenAFireAffixReadsItBack()
	{
		var item = new ItemDrop.ItemData();
		item.m_customData[ItemAffixes.Key] = "Stat|None|12|Flat|fire";

		var row = Assert.Single(item.Rows());
		Assert.Equal(("fire", 12f, Form.Flat), (row.Mod.Key, row.Mod.Value, row.Mod.Form));
	}

	[Fact]
	public void AnItemWithNothingStoredHasNoMods()
	{
		Assert.Empty(ItemAffixes.Mods(new ItemDrop.ItemData()));
	}

	[Fact]
	public void RecordsWhoseStatOrValueDoNotParseAreSkippedAndTheRestKeepTheirOrder()
	{
		var item = new ItemDrop.ItemData();
		item.m_customData[ItemAffixes.Key] = "Stat|Health|10;Stat|NoSuchStat|5;Stat|Eitr|lots;Stat|Stamina|7;";

		Assert.Equal(new[] { (Stat.Health, 10f), (Stat.Stamina, 7f) }, ItemAffixes.Mods(item).Select(m => (m.Stat, m.Value)));
	}

	[Fact]
	public void AShortRecordIsAPlainStatModInInvariantDigitsThatActivationPicksUp()
	{
		var item = new ItemDrop.ItemData();
		item.m_customData[ItemAffixes.Key] = "Stat|Heal|2.5";
		var was = CultureInfo.CurrentCulture;
		var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		comma.NumberFormat.NumberDecimalSeparator = ",";
		CultureInfo.CurrentCulture = comma;
		try
		{
			var row = Assert.Single(TrinketEffects.ActivationRows(item, 1f));
			Assert.Equal((Stat.Heal, 2.5f, Form.Native, (string)null), (row.Stat, row.Value, row.Mod.Form, row.Mod.Key));
		}
		finally { CultureInfo.CurrentCulture = was; }
	}
}
