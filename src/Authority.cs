/*
 * The side whose tree data counts. Source says where the current authority's data came from;
 * Revision and Balance are that data's. Adopt takes server data: it becomes the authority and the
 * remote tree's live data, and the tree is built from it.
 */
namespace PassiveTree;

public enum TreeSource { Missing, Client, Server, File, Cancel }

public static class Authority
{
	public static TreeSource Source = TreeSource.Missing;
	public static string Revision, Balance;
	/// Set while a file tree is still being read from disk.
	public static bool AwaitingDisk;

	public static void Adopt(TreeRemote.Data data)
	{
		if (data == null) return;
		Source = TreeSource.Server;
		Revision = data.Revision;
		Balance = data.Balance;
		Runtime.PayloadIsAuthority = true;
		TreeRemote.Install(data, Payloads.Server);
		TreeRemote.Build();
	}
}
