// Stand-in for the TFS version control client. A workspace is a folder whose root holds a
// workspace file (WorkspaceFileName), written by the user:
//   line 1: the server URI
//   line 2: the server folder that the root maps to, such as $/Project
//   then a line a file: its local version and its path relative to the root, with the word
//   "pending" between the two when the file has a pending change, such as "12 src/a.cs" or
//   "7 pending src/b.cs".
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.TeamFoundation.VersionControl.Client
{
    public enum RecursionType
    {
        None
    }

    public class ItemSpec
    {
        public ItemSpec(string item, RecursionType recursionType)
        {
            Item = item;
        }

        public string Item { get; }
    }

    public class PendingChange
    {
        internal PendingChange(string localItem)
        {
            LocalItem = localItem;
        }

        public string LocalItem { get; }
    }

    public class LocalVersion
    {
        internal LocalVersion(string item, int version)
        {
            Item = item;
            Version = version;
        }

        public string Item { get; }
        public int Version { get; }
    }

    public class Workstation
    {
        public const string WorkspaceFileName = ".tfsworkspace";

        private readonly Dictionary<string, WorkspaceInfo> workspaces = new Dictionary<string, WorkspaceInfo>();

        public static Workstation Current { get; } = new Workstation();

        /// <summary>
        /// The workspace whose root is the nearest folder above the path holding a workspace file,
        /// one object a root; null for a path under no root.
        /// </summary>
        public WorkspaceInfo GetLocalWorkspaceInfo(string path)
        {
            for (var dir = Path.GetDirectoryName(Path.GetFullPath(path)); dir != null; dir = Path.GetDirectoryName(dir))
            {
                if (File.Exists(Path.Combine(dir, WorkspaceFileName)))
                {
                    if (!workspaces.TryGetValue(dir, out var info))
                        workspaces[dir] = info = new WorkspaceInfo(dir);
                    return info;
                }
            }
            return null;
        }
    }

    public class WorkspaceInfo
    {
        internal WorkspaceInfo(string localRoot)
        {
            LocalRoot = localRoot;
            ServerUri = new Uri(File.ReadLines(Path.Combine(localRoot, Workstation.WorkspaceFileName)).First().Trim());
        }

        internal string LocalRoot { get; }
        public Uri ServerUri { get; }
    }

    public class VersionControlServer
    {
        internal VersionControlServer()
        {
        }

        public Workspace GetWorkspace(WorkspaceInfo info)
        {
            return new Workspace(info.LocalRoot);
        }
    }

    public class Workspace
    {
        private readonly string localRoot;
        private readonly string serverFolder;
        private readonly Dictionary<string, (int Version, bool Pending)> files = new Dictionary<string, (int, bool)>();

        internal Workspace(string localRoot)
        {
            this.localRoot = localRoot;
            var lines = File.ReadAllLines(Path.Combine(localRoot, Workstation.WorkspaceFileName));
            serverFolder = lines[1].Trim().TrimEnd('/');
            foreach (var line in lines.Skip(2).Where(l => l.Trim().Length > 0))
            {
                var parts = line.Trim().Split(' ', 2);
                var pending = parts[1].StartsWith("pending ");
                var path = pending ? parts[1].Substring("pending ".Length) : parts[1];
                files[path.Trim()] = (int.Parse(parts[0]), pending);
            }
        }

        private string RelativePath(string localItem)
        {
            return Path.GetRelativePath(localRoot, Path.GetFullPath(localItem)).Replace('\\', '/');
        }

        public PendingChange[] GetPendingChanges(ItemSpec[] items)
        {
            return items
                .Where(i => files.TryGetValue(RelativePath(i.Item), out var file) && file.Pending)
                .Select(i => new PendingChange(i.Item))
                .ToArray();
        }

        public LocalVersion[][] GetLocalVersions(ItemSpec[] items, bool sortAscending)
        {
            return items
                .Select(i => files.TryGetValue(RelativePath(i.Item), out var file)
                    ? new[] { new LocalVersion(i.Item, file.Version) }
                    : new LocalVersion[0])
                .ToArray();
        }

        public string GetServerItemForLocalItem(string localItem)
        {
            return serverFolder + "/" + RelativePath(localItem);
        }
    }
}
