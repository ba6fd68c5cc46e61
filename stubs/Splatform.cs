// Plain stand-in for the game's platform layer (namespace Splatform). src/ only imports the namespace.
namespace Splatform
{
	/// A platform user: platform name and the id on it.
	public readonly struct PlatformUserID
	{
		public readonly string m_platform, m_userID;
		public PlatformUserID(string platform, string userID) { m_platform = platform; m_userID = userID; }
		public override string ToString() => m_platform + "_" + m_userID;
	}
}
