/*
 * Tests weapon oils. An oil is stored in the item's custom data as an id and an application time
 * joined by '|'. The tests check which weapon skills take an oil, a sword's fire damage and time
 * left, and how a half-worn oil splits into amount and power. They also check the mesh cuts for
 * the bottle and blade surfaces, how dressed weapons are turned on a mount, and that the asset
 * bundle is loaded once.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using PassiveTree;
using UnityEngine;
using Xunit;

[Collection("plug-in")]
public class OilsTests
{
	static ItemDrop.ItemData Weapon(Skills.SkillType skill) => new() { m_shared = new() { m_name = "blade", m_skillType = skill } };

	static void Oil(ItemDrop.ItemData item, string id, double secondsAgo)
		=> item.m_customData[Oils.Key] = id + "|" + (Oils.Now - secondsAgo).ToString(CultureInfo.InvariantCulture);

	[Fact]
	public void AFireOilAddsFireToASwordsHitsUntilItWearsOff()
	{
		_ = Loaded.Plugin;
		var sword = Weapon(Skills.SkillType.Swords);
		Assert.True(Oils.Takes(sword, out _));
		Oil(sword, "fire", 0);
		var hit = new HitData();
		Oils.AddTo(hit, sword);
		// A fresh fire oil adds 200 fire to the hit and has the full Oils.Seconds left, compared
		// to whole seconds.
		Assert.Equal(200f, hit.m_damage.m_fire);
		Assert.Equal(Oils.Seconds, Oils.Left(sword), 0);

		var p = new GameObject("oiler").AddComponent<Player>();
		p.GetInventory().AddItem(sword);
		// Re-oiling with an age of the full duration leaves no time. Tick then clears the oil from
		// the sword the player carries.
		Oil(sword, "fire", Oils.Seconds);
		Assert.Equal(0f, Oils.Left(sword));
		Oils.Tick(p);
		Assert.Null(Oils.On(sword).Item1);
		var later = new HitData();
		Oils.AddTo(later, sword);
		// Once cleared, the oil adds no damage of any type.
		Assert.Equal(0f, later.m_damage.GetTotalDamage());
		Object.Destroy(p.gameObject);
	}

	[Fact]
	public void OnlySwordsAndDaggersTakeAnOil()
	{
		// Knives are accepted with a null reason, while clubs are refused with a reason.
		Assert.True(Oils.Takes(Weapon(Skills.SkillType.Knives), out var none));
		Assert.Null(none);
		Assert.False(Oils.Takes(Weapon(Skills.SkillType.Clubs), out var why));
		Assert.NotNull(why);
	}

	[Fact]
	public void AHalfWornOilKeepsItsPowerAndHalfItsAmount()
	{
		_ = Loaded.Plugin;
		var knife = Weapon(Skills.SkillType.Knives);
		Oil(knife, "frost", Oils.Seconds / 2);
		// With half the duration gone, the amount is 0.5 and the power stays at the full 200.
		Assert.Equal(0.5f, Oils.Amount(knife), 2);
		Assert.Equal(200f, Oils.Power(knife));
	}

	static Mesh MeshOf(Vector3[] vertices, params int[] triangles)
	{
		var mesh = new Mesh { vertices = vertices };
		mesh.SetTriangles(triangles, 0);
		return mesh;
	}

	[Fact]
	public void TheBottleSurfaceKeepsTheTrianglesBelowItsTopPart()
	{
		var low = new[] { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(0, 0, 10) };
		// The first triangle lies at y 0 and the second at y 1. The remap keeps only the vertices
		// of the lower one.
		var bottle = MeshOf(low.Concat(new[] { new Vector3(0, 1, 0), new Vector3(1, 1, 0), new Vector3(0, 1, 1) }).ToArray(), 0, 1, 2, 3, 4, 5);
		Assert.Equal(low, OilAppearance.Remap(bottle).vertices);
	}

	[Fact]
	public void TheOilSurfaceIsCutToTheRegionAlongTheBladeInModelSpace()
	{
		var blade = MeshOf(new[] { new Vector3(0, -1, 0), new Vector3(1, -1, 0), new Vector3(1, 3, 0), new Vector3(0, 3, 0), new Vector3(0, 2, 0) }, 0, 1, 2, 0, 2, 3, 4, 4, 4);
		var region = new OilCoverage.Region { Centre = new Vector3(0, 2, 0), Axis = Vector3.up, Min = .5f, Max = 1.5f, Length = 1f };
		// The mesh is moved up one unit. With centre y 2, Min 0.5 and Max 1.5 along up, the cut
		// surface spans y 2.5 to 3.5.
		var ys = OilCoverage.Surface(blade, Matrix4x4.TRS(Vector3.up, Quaternion.identity, Vector3.one), region).vertices.Select(v => v.y);
		Assert.Equal((2.5f, 3.5f), (ys.Min(), ys.Max()));
	}

	/// A blade prefab in the start's object database, its blade running along its own x axis.
	static void Blade(string name)
	{
		_ = Loaded.Plugin;
		if (ObjectDB.instance.GetItemPrefab(name) != null) return;
		var blade = new GameObject(name);
		blade.AddComponent<ItemDrop>();
		blade.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material(Shader.Find("blade")) };
		new GameObject("Point2").transform.SetParent(blade.transform, false);
		new GameObject("Point4").transform.SetParent(blade.transform, false);
		blade.transform.Find("Point4").localPosition = Vector3.right;
		ObjectDB.instance.m_items.Add(blade);
		ObjectDB.instance.UpdateRegisters();
	}

	[Fact]
	public void ADressedSwordTurnsAboutTheMountsUpAndADaggerLiesAlongItsForward()
	{
		Blade("SwordIron");
		Blade("KnifeBronze");
		var mount = new GameObject("hand").transform;
		// The mount is turned 90° about x, so its up and forward differ from the world's and the
		// two checks below can tell them apart.
		mount.rotation = Quaternion.AngleAxis(90f, Vector3.right);
		var worn = new System.Collections.Generic.List<GameObject>();
		Assert.True(OilWeaponVisuals.TryDress(mount, HitData.DamageType.Frost, worn, WeaponKind.Swords));
		// A turn about the mount's up keeps the sword's local x direction level, so its y part is
		// 0.
		Assert.Equal(0f, (worn[0].transform.localRotation * Vector3.right).y, 3);
		Assert.True(OilWeaponVisuals.TryDress(mount, HitData.DamageType.Fire, worn, WeaponKind.Knives));
		// The dagger's x axis, in world space, lines up with the mount's forward.
		Assert.Equal(0f, Vector3.Distance(mount.forward, worn[1].transform.rotation * Vector3.right), 3);
		Object.Destroy(mount.gameObject);
	}

	[Fact]
	public void TheBundleBesideThePluginIsLoadedOnce()
	{
		string path = Path.Combine(Path.GetDirectoryName(typeof(Bundles).Assembly.Location), "poesets");
		// An empty file at the bundle path is enough here, because the test only needs two reads
		// of Loaded to return the same object.
		File.WriteAllText(path, "");
		try { Assert.Same(Bundles.Loaded, Bundles.Loaded); }
		finally { File.Delete(path); }
	}
}
