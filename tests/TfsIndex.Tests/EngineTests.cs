/*
 * Writes two workspace files and a file outside both into a fresh temporary folder. It then checks
 * how the engine groups paths, and reads one workspace through the collection, server and
 * workspace interfaces.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.FSharp.Collections;
using TfsEngine;
using Xunit;

public class EngineTests : IDisposable
{
    /// <summary>
    /// xUnit builds one instance per test, so each test gets its own folder, which Dispose deletes.
    /// </summary>
    private readonly string root = Directory.CreateTempSubdirectory().FullName;

    public void Dispose() => Directory.Delete(root, true);

    /// <summary>
    /// Writes the lines to a path under root, creating parent folders first; with no lines the file
    /// is empty.
    /// </summary>
    private string Make(string path, params string[] lines)
    {
        path = Path.Combine(root, path);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllLines(path, lines);
        return path;
    }

    [Fact]
    public void GroupsFilesByWorkspaceAndReadsTheWorkspace()
    {
        // Workspace file lines give the server URI, then the server folder, then version and path,
        // with b marked pending.
        Make("one/.tfsworkspace", "http://tfs.test:8080/tfs/One", "$/One", "12 src/a.cs", "7 pending src/b.cs");
        Make("two/.tfsworkspace", "http://tfs.test:8080/tfs/Two", "$/Two", "3 c.cs");
        string a = Make("one/src/a.cs"), b = Make("one/src/b.cs"), c = Make("two/c.cs"), outside = Make("d.cs");
        ITfsEngine engine = new TfsEngineImpl.Engine();

        var groups = engine.GroupByLocalWorkspaceInfo(ListModule.OfSeq(new[] { a, c, outside, b }));

        Assert.Equal(3, groups.Length);
        // A path under no workspace lands in the group whose key is null, the None case.
        Assert.Equal(new[] { outside }, groups.Single(g => g.Item1 == null).Item2);
        Assert.Equal(new[] { c }, groups.Single(g => g.Item1?.Value.ServerUri == new Uri("http://tfs.test:8080/tfs/Two")).Item2);
        var (info, files) = groups.Single(g => g.Item1?.Value.ServerUri == new Uri("http://tfs.test:8080/tfs/One"));
        Assert.Equal(new[] { a, b }, files);

        using (var collection = engine.TfsTeamProjectCollection(info.Value.ServerUri))
        {
            var workspace = collection.GetVersionControlServer().GetWorkspace(info.Value);
            Assert.Equal(new[] { new PendingChange(b) }, workspace.GetPendingChanges(files));
            // Each requested item gets its own inner sequence, in request order; outside is not
            // listed, so its sequence is empty.
            Assert.Equal(new[] { new[] { new LocalVersion(a, 12) }, new[] { new LocalVersion(b, 7) }, new LocalVersion[0] },
                workspace.GetLocalVersions(new[] { a, b, outside }).Select(v => v.ToArray()));
            // The server item joins the server folder with the path relative to the workspace
            // root.
            Assert.Equal("$/One/src/b.cs", workspace.GetServerItemForLocalItem(b));
        }
    }
}
