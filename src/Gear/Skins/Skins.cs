/*
 * Tells skins apart: the transmog rune, items that carry a look in their custom data, and skins
 * known only by their key (no drop prefab). Render gives the name a look shows under.
 */
namespace PassiveTree.Gear.Skins;

internal static class Skins
{
    public readonly record struct Rendered(string DisplayName);

    public static Rendered Render(ItemDrop.ItemData item) => new(item?.m_shared?.m_name);
    public static bool Carries(ItemDrop.ItemData item) => item?.m_customData?.ContainsKey(State.LookKey) == true;
    public static bool Rune(ItemDrop.ItemData skin) => skin?.m_dropPrefab?.name == Transmog.RunePrefab;
    public static string RuneText(ItemDrop.ItemData skin) => Words.Get("lookRune");
    public static bool Key(ItemDrop.ItemData skin) => skin != null && skin.m_dropPrefab == null;
}
