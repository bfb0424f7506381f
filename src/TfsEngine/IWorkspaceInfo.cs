using System;

namespace TfsEngine
{
    /// <summary>
    /// A local workspace as found for a file path; the engine groups files by it.
    /// </summary>
    public interface IWorkspaceInfo
    {
        Uri ServerUri { get; }
    }
}
