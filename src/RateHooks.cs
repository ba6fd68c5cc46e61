/*
 * Status passes a rate event with its key to whoever listens on Changed.
 */
using System;

namespace PassiveTree;

public enum RateEvent { TokenState }

public static class RateHooks
{
	public static event Action<RateEvent, string> Changed;

	public static void Status(RateEvent e, string key) => Changed?.Invoke(e, key);
}
