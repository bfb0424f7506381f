/*
 * Collection handle that yields its version control server; dispose after use.
 */
using System;

namespace TfsEngine
{
    public interface ITfsTeamProjectCollection : IDisposable
    {
        IVersionControlServer GetVersionControlServer();
    }
}
