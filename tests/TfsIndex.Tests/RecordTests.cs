/*
 * Checks the value semantics of LocalVersion and PendingChange: ordering, equality and hash codes.
 */
using System.Collections.Generic;
using System.Linq;
using TfsEngine;
using Xunit;

public class RecordTests
{
    [Fact]
    public void LocalVersionOrdersByPathThenVersionAndEqualsOnlyOnBoth()
    {
        // OrderBy(v => v) uses LocalVersion's own comparison, which the expected result shows is
        // by path, then version: ("a",3), ("a",7), ("b",1).
        var sorted = new[] { new LocalVersion("b", 1), new LocalVersion("a", 7), new LocalVersion("a", 3) }.OrderBy(v => v);
        Assert.Equal(new[] { ("a", 3), ("a", 7), ("b", 1) }, sorted.Select(v => (v.Item, v.Version)));

        Assert.Equal(new LocalVersion("a", 3), new LocalVersion("a", 3));
        Assert.Equal(new LocalVersion("a", 3).GetHashCode(), new LocalVersion("a", 3).GetHashCode());
        Assert.NotEqual(new LocalVersion("a", 3), new LocalVersion("a", 4));
        Assert.NotEqual(new LocalVersion("a", 3), new LocalVersion("b", 3));
    }

    [Fact]
    public void PendingChangeEqualsByCaseSensitivePath()
    {
        // The two "src/a.cs" entries collapse into one but "src/A.cs" stays separate, so the count
        // is 2.
        var set = new HashSet<PendingChange> { new PendingChange("src/a.cs"), new PendingChange("src/a.cs"), new PendingChange("src/A.cs") };
        Assert.Equal(2, set.Count);
        Assert.Equal(new PendingChange("src/a.cs").GetHashCode(), new PendingChange("src/a.cs").GetHashCode());
    }
}
