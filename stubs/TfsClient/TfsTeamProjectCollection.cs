// Stand-in for the TFS client: a collection that hands out a version control server working on
// the workspace files described in VersionControl.cs. No server is contacted.
using System;
using Microsoft.TeamFoundation.VersionControl.Client;

namespace Microsoft.TeamFoundation.Client
{
    public class TfsTeamProjectCollection : IDisposable
    {
        public TfsTeamProjectCollection(Uri uri)
        {
        }

        public T GetService<T>()
        {
            return (T)(object)new VersionControlServer();
        }

        public void Dispose()
        {
        }
    }
}
