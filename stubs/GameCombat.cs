// Plain stand-in for the game's combat data (HitData with its damage types and modifiers, Attack,
// Projectile, Aoe): a hit's damage really adds up and Character.RPC_Damage takes it off health.
using System;
using UnityEngine;

public class HitData
{
	[Flags]
	public enum DamageType { Blunt = 1, Slash = 2, Pierce = 4, Chop = 8, Pickaxe = 16, Fire = 32, Frost = 64, Lightning = 128, Poison = 256, Spirit = 512, Physical = 31, Elemental = 224 }

	public enum DamageModifier { Normal, Resistant, Weak, Immune, Ignore, VeryResistant, VeryWeak, SlightlyResistant, SlightlyWeak }

	public enum HitType { Undefined, EnemyHit, PlayerHit, Fall, Drowning, Burning, Freezing, Poisoned, Water, Smoke, EdgeOfWorld, Impact, Cart, Tree, Self, Structural }

	public struct DamageTypes
	{
		public float m_damage, m_blunt, m_slash, m_pierce, m_chop, m_pickaxe, m_fire, m_frost, m_lightning, m_poison, m_spirit;

		// Chop and pickaxe damage only hit trees and rocks, so they don't count here.
		public float GetTotalDamage() => m_damage + m_blunt + m_slash + m_pierce + m_fire + m_frost + m_lightning + m_poison + m_spirit;
	}

	public struct DamageModifiers
	{
		public DamageModifier m_blunt, m_slash, m_pierce, m_chop, m_pickaxe, m_fire, m_frost, m_lightning, m_poison, m_spirit;
	}

	public DamageTypes m_damage;
	public HitType m_hitType;
	public ZDOID m_attacker;
	public Vector3 m_point, m_dir;
	public float m_pushForce;
	public float m_backstabBonus = 1f;

	public float GetTotalDamage() => m_damage.GetTotalDamage();
}

public class Attack { }

public class Projectile : MonoBehaviour { }

public class Aoe : MonoBehaviour { }
