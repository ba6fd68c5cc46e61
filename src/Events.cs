/*
 * Mark records the last time a trigger happened and the party it happened to.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PassiveTree;

public static class Events
{
	/// Who took part, in which role, under which name.
	public sealed class Party
	{
		public readonly Character Who;
		public readonly string Role, Name;
		public Party(Character who, string role, string name) => (Who, Role, Name) = (who, role, name);
	}

	static readonly Dictionary<Trigger, (float At, Party By)> last = new();

	public static void Mark(Trigger t, Party by) => last[t] = (Time.time, by);
}
