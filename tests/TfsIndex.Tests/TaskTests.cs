using System;
using System.Collections.Immutable;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.Metadata.Ecma335;
using Xunit;

// Runs the TfsIndex task through MSBuild on the example project, as a user does.
public class TaskTests : IDisposable
{
    private const string Server = "_HTTP___TFS_TEST_8080_TFS_ONE";
    private readonly string root = Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// Five levels above the test output folder is taken as the checkout root, which holds example/
    /// and src/.
    /// </summary>
    private readonly string checkout = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../.."));
    /// <summary>
    /// This is the folder above the target framework folder, such as Debug; it is passed to msbuild
    /// and used to find the built tools.
    /// </summary>
    private readonly string configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
    private readonly string a, b, outside;

    public TaskTests()
    {
        // The source files themselves are never created; only their paths go into the PDBs.
        File.WriteAllLines(Path.Combine(Directory.CreateDirectory(Path.Combine(root, "ws")).FullName, ".tfsworkspace"),
            new[] { "http://tfs.test:8080/tfs/One", "$/One", "12 src/a.cs", "7 pending src/b.cs" });
        a = Path.Combine(root, "ws", "src", "a.cs");
        b = Path.Combine(root, "ws", "src", "b.cs");
        outside = Path.Combine(root, "other", "c.cs");
    }

    public void Dispose() => Directory.Delete(root, true);

    private string Pdb(string name, params string[] documents)
    {
        var metadata = new MetadataBuilder();
        foreach (var document in documents)
            metadata.AddDocument(metadata.GetOrAddDocumentName(document), default, default, default);
        var blob = new BlobBuilder();
        // Zero row counts for every type system table and no entry point, since the PDB only
        // carries documents.
        new PortablePdbBuilder(metadata, ImmutableArray.Create(new int[MetadataTokens.TableCount]), default).Serialize(blob);
        string path = Path.Combine(root, name);
        using (var file = File.Create(path))
            blob.WriteContentTo(file);
        return path;
    }

    /// <summary>
    /// Runs msbuild on the example project with node reuse off and the current configuration, adds
    /// the given properties, and returns standard output. A nonzero exit fails the test, showing
    /// the output.
    /// </summary>
    private string Index(params string[] properties)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
        foreach (var argument in new[] { "msbuild", Path.Combine(checkout, "example", "TfsIndex.proj"), "-nodeReuse:false", "-p:Configuration=" + configuration }.Concat(properties))
            start.ArgumentList.Add(argument);
        // Points the build's TEMP at the test folder, which Dispose deletes.
        start.Environment["TEMP"] = root;
        using (var msbuild = Process.Start(start))
        {
            // Standard output is read to the end before waiting, since waiting first could block
            // once the redirected pipe fills.
            string output = msbuild.StandardOutput.ReadToEnd();
            msbuild.WaitForExit();
            Assert.True(msbuild.ExitCode == 0, output);
            return output;
        }
    }

    [Fact]
    public void IndexesTheVersionedFilesThatAreNotCheckedOut()
    {
        string pdb = Pdb("app.pdb", a, b, outside);

        string output = Index("-p:PdbFiles=" + pdb);

        var stream = File.ReadAllLines(pdb + ".srcsrv");
        Assert.Equal("SRCSRV: ini ------------------------------------------------", stream[0]);
        Assert.Contains("SRCSRV: variables ------------------------------------------", stream);
        Assert.Contains(Server + "=http://tfs.test:8080/tfs/One", stream);
        // Only a is expected, with fields local path, server variable, server path without its
        // leading $, and version 12. b is pending and outside has no workspace.
        var sources = stream.SkipWhile(l => !l.StartsWith("SRCSRV: source files")).Skip(1);
        Assert.Equal(new[] { a + "*" + Server + "*/One/src/a.cs*12", "SRCSRV: end ------------------------------------------------" }, sources);
        Assert.Contains($"File {b} is checked out and will not be indexed.", output);
        Assert.Contains($"File {outside} not found in TFS.", output);
    }

    [Fact]
    public void WarnsOfAPdbWithNothingToIndexAndTakesTheNamedEngineAndTools()
    {
        // The built tools are copied to a separate folder, so the test checks that DbgToolsPath is
        // used.
        string tools = Directory.CreateDirectory(Path.Combine(root, "tools")).FullName;
        foreach (var tool in Directory.GetFiles(Path.Combine(checkout, "src", "TfsIndexerTasks", "bin", configuration, "net10.0", "dbgtools")))
            File.Copy(tool, Path.Combine(tools, Path.GetFileName(tool)));
        string app = Pdb("app.pdb", a), other = Pdb("other.pdb", outside);

        // %3B is an escaped semicolon, so PdbFiles gets two items; TfsEngine=2012 names the
        // engine.
        string output = Index("-p:PdbFiles=" + app + "%3B" + other, "-p:TfsEngine=2012", "-p:DbgToolsPath=" + tools);

        Assert.Contains(a + "*" + Server + "*/One/src/a.cs*12", File.ReadAllLines(app + ".srcsrv"));
        // other.pdb records only a path outside every workspace, so the build warns and writes no
        // stream file.
        Assert.Contains($"{other} not indexed.", output);
        Assert.False(File.Exists(other + ".srcsrv"));
    }
}
