/*
 * Builds the template TimedStatus clones for every key: an empty tree timed effect.
 */
using UnityEngine;

namespace PassiveTree;

public static partial class TimedStatus
{
	private static void Build()
	{
		tmpl = ScriptableObject.CreateInstance<SE_TreeTimed>();
		tmpl.name = "TIMED_TEMPLATE";
	}
}
