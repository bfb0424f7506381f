/*
 * Server that opens the workspace matching a given local workspace info.
 */
using System;

namespace TfsEngine
{
    public interface IVersionControlServer
    {
        IWorkspace GetWorkspace(IWorkspaceInfo workspaceInfo);
    }
}
