using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace TfsEngine
{
    /// <summary>
    /// What the indexing task asks of a TFS client version; each engine assembly adapts one.
    /// </summary>
    public interface ITfsEngine
    {
        /// <summary>
        /// Groups the paths by their local workspace; paths outside every workspace come under None.
        /// </summary>
        FSharpList<Tuple<FSharpOption<IWorkspaceInfo>, FSharpList<string>>> GroupByLocalWorkspaceInfo(FSharpList<string> paths);

        ITfsTeamProjectCollection TfsTeamProjectCollection(Uri serverUri);
    }
}
