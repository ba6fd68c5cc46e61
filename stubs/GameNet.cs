// Plain stand-in for the game's network layer (ZNet, ZNetView, ZNetScene, ZDO, ZDOID, ZPackage,
// World): one process, no sockets. ZDO really stores values and ZPackage really writes and reads
// back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class StringExtensionMethods
{
	// Stable across runs (unlike string.GetHashCode).
	public static int GetStableHashCode(this string str)
	{
		unchecked
		{
			int hash = 5381;
			foreach (char c in str) hash = (hash << 5) + hash ^ c;
			return hash;
		}
	}
}

public struct ZDOID
{
	public static readonly ZDOID None = default;
	public long UserID;
	public uint ID;
	public ZDOID(long userID, uint id) { UserID = userID; ID = id; }
}

/// <summary>A networked object's stored values, keyed by the name's stable hash.</summary>
public class ZDO
{
	static uint next;
	public readonly ZDOID m_uid = new ZDOID(ZNet.GetUID(), ++next);
	readonly Dictionary<int, object> values = new Dictionary<int, object>();

	T Get<T>(int key, T dflt) => values.TryGetValue(key, out var v) && v is T t ? t : dflt;
	public void Set(int key, int value) => values[key] = value;
	public void Set(int key, float value) => values[key] = value;
	public void Set(int key, string value) => values[key] = value;
	public void Set(int key, bool value) => values[key] = value;
	public void Set(int key, long value) => values[key] = value;
	public void Set(int key, Vector3 value) => values[key] = value;
	public void Set(int key, byte[] value) => values[key] = value;
	public void Set(string key, int value) => Set(key.GetStableHashCode(), value);
	public void Set(string key, float value) => Set(key.GetStableHashCode(), value);
	public void Set(string key, string value) => Set(key.GetStableHashCode(), value);
	public void Set(string key, bool value) => Set(key.GetStableHashCode(), value);
	public void Set(string key, long value) => Set(key.GetStableHashCode(), value);
	public void Set(string key, Vector3 value) => Set(key.GetStableHashCode(), value);
	public void Set(string key, byte[] value) => Set(key.GetStableHashCode(), value);
	public int GetInt(int key, int dflt = 0) => Get(key, dflt);
	public float GetFloat(int key, float dflt = 0f) => Get(key, dflt);
	public string GetString(int key, string dflt = "") => Get(key, dflt);
	public bool GetBool(int key, bool dflt = false) => Get(key, dflt);
	public long GetLong(int key, long dflt = 0L) => Get(key, dflt);
	public Vector3 GetVec3(int key, Vector3 dflt) => Get(key, dflt);
	public byte[] GetByteArray(int key, byte[] dflt = null) => Get(key, dflt);
	public int GetInt(string key, int dflt = 0) => Get(key.GetStableHashCode(), dflt);
	public float GetFloat(string key, float dflt = 0f) => Get(key.GetStableHashCode(), dflt);
	public string GetString(string key, string dflt = "") => Get(key.GetStableHashCode(), dflt);
	public bool GetBool(string key, bool dflt = false) => Get(key.GetStableHashCode(), dflt);
	public long GetLong(string key, long dflt = 0L) => Get(key.GetStableHashCode(), dflt);
	public Vector3 GetVec3(string key, Vector3 dflt) => Get(key.GetStableHashCode(), dflt);
	public byte[] GetByteArray(string key, byte[] dflt = null) => Get(key.GetStableHashCode(), dflt);
}

/// <summary>Writes values to a byte buffer and reads them back in the same order.</summary>
public class ZPackage
{
	readonly MemoryStream stream = new MemoryStream();
	readonly BinaryWriter writer;
	readonly BinaryReader reader;

	public ZPackage() { writer = new BinaryWriter(stream); reader = new BinaryReader(stream); }
	public ZPackage(byte[] data) : this() { writer.Write(data); stream.Position = 0; }

	public void Write(int v) => writer.Write(v);
	public void Write(long v) => writer.Write(v);
	public void Write(float v) => writer.Write(v);
	public void Write(bool v) => writer.Write(v);
	public void Write(string v) => writer.Write(v ?? "");
	public void Write(byte[] v) { writer.Write(v.Length); writer.Write(v); }
	public void Write(Vector3 v) { writer.Write(v.x); writer.Write(v.y); writer.Write(v.z); }
	public int ReadInt() => reader.ReadInt32();
	public long ReadLong() => reader.ReadInt64();
	public float ReadSingle() => reader.ReadSingle();
	public bool ReadBool() => reader.ReadBoolean();
	public string ReadString() => reader.ReadString();
	public byte[] ReadByteArray() => reader.ReadBytes(reader.ReadInt32());
	public Vector3 ReadVector3() => new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
	public byte[] GetArray() { writer.Flush(); return stream.ToArray(); }
	public int Size() => (int)stream.Length;
	public void SetPos(int pos) => stream.Position = pos;
}

public class World
{
	public string m_name = "World";
}

/// <summary>The network session: here always the server of one world, with its own clock.</summary>
public class ZNet : MonoBehaviour
{
	public static ZNet instance;
	readonly World world = new World();
	double time;

	void Awake() => instance = this;
	/// <summary>
	/// Always 1 here, so every ZDO gets user ID 1; in the game this is the session's own ID.
	/// </summary>
	public static long GetUID() => 1;
	/// <summary>
	/// Always true, so callers take the server branch; in the game a connected client gets false.
	/// </summary>
	public bool IsServer() => true;
	public double GetTimeSeconds() => time;
	public World GetWorld() => world;

	/// <summary>One frame: network time moves on by Time.deltaTime.</summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Update() { time += Time.deltaTime; }
}

/// <summary>Links a game object to its ZDO.</summary>
public class ZNetView : MonoBehaviour
{
	readonly ZDO zdo = new ZDO();
	public ZDO GetZDO() => zdo;
	/// <summary>
	/// The ZDO is never cleared here, so this stays true even after the object is destroyed, unlike
	/// the game, where a view that has lost its ZDO is not valid.
	/// </summary>
	public bool IsValid() => zdo != null;
	// A single process owns every object here.
	public bool IsOwner() => zdo != null;
}

/// <summary>Prefabs known to the scene, by name; item prefabs come from ObjectDB.</summary>
public class ZNetScene : MonoBehaviour
{
	public static ZNetScene instance;
	public List<GameObject> m_prefabs = new List<GameObject>();
	void Awake() => instance = this;
	public GameObject GetPrefab(string name) => m_prefabs.Find(p => p && p.name == name) ?? (ObjectDB.instance ? ObjectDB.instance.GetItemPrefab(name) : null);
}
