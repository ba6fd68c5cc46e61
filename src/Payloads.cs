/*
 * Where the live tree's data came from, and why remote data is missing when it is. None, Server,
 * File and Builtin name a source; the rest name the reason a fetched tree was not used.
 */
namespace PassiveTree;

public enum Payloads
{
	None,
	Server,
	File,
	Builtin,
	/// This process has no remote tree cache.
	Cached,
	/// The client request throttle interval has not expired.
	Throttled,
	/// The client fetched tree was not valid.
	Fallback,
	/// Built-in and client balance shapes differ.
	Conflict,
	/// A cancel duplicated an already shown tree.
	Duplicate,
	/// The client base hash did not verify.
	Hash,
	/// The client revision did not verify.
	Revision,
}
