using System;
using System.Collections.Generic;

namespace TfsEngine
{
    public interface IWorkspace
    {
        IEnumerable<PendingChange> GetPendingChanges(IEnumerable<string> items);

        /// <summary>
        /// One inner sequence per requested item, in the order of the items.
        /// </summary>
        IEnumerable<IEnumerable<LocalVersion>> GetLocalVersions(IEnumerable<string> items);

        string GetServerItemForLocalItem(string localItem);
    }
}
