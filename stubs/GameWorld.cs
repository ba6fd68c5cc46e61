// Plain stand-in for the game's world objects and session (Game, Heightmap,
// TeleportWorld, Ship, Door, Destructible, Minimap, Vector2i, Utils): plain data, no world behind.
using UnityEngine;

public class Game : MonoBehaviour
{
	public static Game instance;
	public PlayerProfile m_playerProfile = new PlayerProfile();
	public bool m_weatherActive;
	void Awake() => instance = this;
	public bool IsWeatherActive() => m_weatherActive;
}

public class Heightmap : MonoBehaviour
{
	public enum Biome { None = 0, Meadows = 1, Swamp = 2, Mountain = 4, BlackForest = 8, Plains = 16, AshLands = 32, DeepNorth = 64, Ocean = 256, Mistlands = 512 }
}

public class TeleportWorld : MonoBehaviour { }

public class Ship : MonoBehaviour
{
	public bool m_anchored;
	public bool HasAnchor() => m_anchored;
}

public class Door : MonoBehaviour { }

public class Destructible : MonoBehaviour { }

public class Minimap : MonoBehaviour
{
	public class PinData { }
}

public struct Vector2i
{
	public int x, y;
	public Vector2i(int x, int y) { this.x = x; this.y = y; }
}

public static class Utils
{
	/// <summary>The object's name without the "(Clone)" suffix an instance gets.</summary>
	public static string GetPrefabName(GameObject gameObject)
	{
		string name = gameObject.name;
		int cut = name.IndexOf('(');
		return (cut >= 0 ? name.Substring(0, cut) : name).Trim();
	}
}
