using LanriNor.Tests.Client;

namespace LanriNor.Tests.Process;

/// <summary>
/// The tool duplo screens with the client's services over the server (SQLite, seeded), signed in
/// as admin with the user's rights in the share store as the client keeps them.
/// </summary>
public abstract class DuploServerContext : SignedInClient
{
}
