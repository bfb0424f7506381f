/*
 * Adapts the TFS version-control client library to the TfsEngine interfaces, so callers only ever
 * use those interfaces. Engine groups local paths by the workspace the current workstation maps
 * them to, and opens a project collection by server URI. The collection yields a version control
 * server, which turns a WorkspaceInfo wrapper back into a Workspace wrapper. That Workspace
 * answers queries for pending changes, local versions and server paths. Each wrapper keeps the
 * library object in an internal field, which is how GetWorkspace can unwrap it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.TeamFoundation.VersionControl.Client;
using Microsoft.TeamFoundation.Client;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using TfsEngine;

namespace TfsEngineImpl
{
    [Serializable()]
    public class WorkspaceInfo : IWorkspaceInfo
    {
        internal Microsoft.TeamFoundation.VersionControl.Client.WorkspaceInfo inner;
        /// <summary>
        /// Holds the same object as inner, exposed untyped through InnerObject; GetWorkspace casts
        /// it back to the library type.
        /// </summary>
        internal object wrappedInfo;
        public object InnerObject { get { return this.wrappedInfo; } }

        public WorkspaceInfo(Microsoft.TeamFoundation.VersionControl.Client.WorkspaceInfo info)
        {
            this.inner = info;
            this.wrappedInfo = info;
        }

        public Uri ServerUri { get { return inner.ServerUri; } }
    }

    [Serializable()]
    public class Workspace : IWorkspace
    {
        internal Microsoft.TeamFoundation.VersionControl.Client.Workspace inner;

        public Workspace(Microsoft.TeamFoundation.VersionControl.Client.Workspace workspace)
        {
            this.inner = workspace;
        }

        IEnumerable<TfsEngine.PendingChange> IWorkspace.GetPendingChanges(IEnumerable<string> items)
        {
            // Each path becomes a non-recursive item spec, so a folder path matches only the
            // folder itself, not its contents.
            var itemSpecs = items.Select(i => new ItemSpec(i, RecursionType.None)).ToArray();
            var pendings = inner.GetPendingChanges(itemSpecs);
            // Only the local path of each change is carried over, and the mapping runs lazily when
            // the result is enumerated.
            return pendings.Select(pend => new TfsEngine.PendingChange(pend.LocalItem));

        }
        IEnumerable<IEnumerable<TfsEngine.LocalVersion>> IWorkspace.GetLocalVersions(IEnumerable<string> items)
        {
            var itemSpecs = items.Select(i => new ItemSpec(i, RecursionType.None)).ToArray();
            var localVersions = inner.GetLocalVersions(itemSpecs, false);
            // Keeps the library's outer nesting and converts each inner entry into an (Item,
            // Version) LocalVersion.
            return localVersions.Select(localItems => localItems.Select(local => new TfsEngine.LocalVersion(local.Item, local.Version)));
        }
        string IWorkspace.GetServerItemForLocalItem(string localItem)
        {
            return inner.GetServerItemForLocalItem(localItem);
        }
    }

    [Serializable()]
    public class VersionControlServer : IVersionControlServer
    {
        internal Microsoft.TeamFoundation.VersionControl.Client.VersionControlServer inner;

        public VersionControlServer(Microsoft.TeamFoundation.VersionControl.Client.VersionControlServer server)
        {
            this.inner = server;
        }

        IWorkspace IVersionControlServer.GetWorkspace(IWorkspaceInfo workspaceInfo)
        {
            // Only this file's WorkspaceInfo wrapper can be unwrapped; any other IWorkspaceInfo
            // implementation throws.
            if (workspaceInfo is WorkspaceInfo)
            {
                var info = (WorkspaceInfo)workspaceInfo
                ;
                var w = inner.GetWorkspace((Microsoft.TeamFoundation.VersionControl.Client.WorkspaceInfo)info.wrappedInfo);
                return new Workspace(w);
            }
            else
            {
                throw new Exception("Unexpected object type");
            }
        }
    }

    [Serializable()]
    public class TfsTeamProjectCollection : ITfsTeamProjectCollection
    {
        internal Microsoft.TeamFoundation.Client.TfsTeamProjectCollection inner;

        public TfsTeamProjectCollection(Microsoft.TeamFoundation.Client.TfsTeamProjectCollection collection)
        {
            this.inner = collection;
        }

        IVersionControlServer ITfsTeamProjectCollection.GetVersionControlServer()
        {
            var server = inner.GetService<Microsoft.TeamFoundation.VersionControl.Client.VersionControlServer>();
            return new VersionControlServer(server);
        }

        void IDisposable.Dispose()
        {
            inner.Dispose();
        }
    }

    [Serializable()]
    public class Engine : ITfsEngine
    {
        FSharpList<Tuple<FSharpOption<IWorkspaceInfo>, FSharpList<string>>> ITfsEngine.GroupByLocalWorkspaceInfo(FSharpList<string> paths)
        {
            // A path outside every workspace gets a null key, which becomes a null option (F#
            // None). For example, paths a and b in workspace W plus unmapped c give [(Some W, [a;
            // b]); (None, [c])], with groups in first-seen order.
            return SeqModule.ToList(paths.GroupBy(file =>Microsoft.TeamFoundation.VersionControl.Client.Workstation.Current.GetLocalWorkspaceInfo(file)).Select(g=>new Tuple<FSharpOption<IWorkspaceInfo>, FSharpList<string>>(g.Key == null ? null : FSharpOption<IWorkspaceInfo>.Some(new TfsEngineImpl.WorkspaceInfo(g.Key)),SeqModule.ToList<string>(g))));
        }

        ITfsTeamProjectCollection ITfsEngine.TfsTeamProjectCollection(Uri serverUri)
        {
            // Each call builds a new collection object, and disposing the returned wrapper
            // disposes that object.
            return new TfsTeamProjectCollection(new Microsoft.TeamFoundation.Client.TfsTeamProjectCollection(serverUri));
        }
    }
}
