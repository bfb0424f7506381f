/*
 * Wraps conversions between the TFS client's version-control types and the engine's own types as
 * F# function values, so F# code can pass them straight to functions such as Seq.map or call them
 * like ordinary functions. Each class derives from FSharpFunc and does its whole job in Invoke.
 * None of them holds state, so one instance can be reused for any number of calls.
 */
using System;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using ClientItemSpec = Microsoft.TeamFoundation.VersionControl.Client.ItemSpec;
using ClientLocalVersion = Microsoft.TeamFoundation.VersionControl.Client.LocalVersion;
using ClientPendingChange = Microsoft.TeamFoundation.VersionControl.Client.PendingChange;
using RecursionType = Microsoft.TeamFoundation.VersionControl.Client.RecursionType;

namespace TfsEngine.Converters
{
    internal static class TfsConverters
    {
        [Serializable]
        internal class StringToItemSpecConverter : FSharpFunc<string, ClientItemSpec>
        {
            internal StringToItemSpecConverter()
            {
            }

            /// <summary>
            /// RecursionType.None makes the spec name only this exact item, never its children.
            /// </summary>
            public override ClientItemSpec Invoke(string path)
            {
                return new ClientItemSpec(path, RecursionType.None);
            }
        }

        [Serializable]
        internal class PendingChangeConverter : FSharpFunc<ClientPendingChange, TfsEngine.PendingChange>
        {
            internal PendingChangeConverter()
            {
            }

            public override TfsEngine.PendingChange Invoke(ClientPendingChange pend)
            {
                // Only the local path is carried over; every other field of the client pending
                // change is dropped.
                return new TfsEngine.PendingChange(pend.LocalItem);
            }
        }

        [Serializable]
        internal class PathToItemSpecConverter : FSharpFunc<string, ClientItemSpec>
        {
            internal PathToItemSpecConverter()
            {
            }

            public override ClientItemSpec Invoke(string path)
            {
                // Behaves exactly like StringToItemSpecConverter: a single item with no recursion.
                return new ClientItemSpec(path, RecursionType.None);
            }
        }

        [Serializable]
        internal class LocalVersionConverter : FSharpFunc<ClientLocalVersion, TfsEngine.LocalVersion>
        {
            internal LocalVersionConverter()
            {
            }

            public override TfsEngine.LocalVersion Invoke(ClientLocalVersion local)
            {
                // Copies the item path and version number as they are.
                return new TfsEngine.LocalVersion(local.Item, local.Version);
            }
        }

        [Serializable]
        internal class LocalVersionArrayConverter : FSharpFunc<ClientLocalVersion[], IEnumerable<TfsEngine.LocalVersion>>
        {
            internal LocalVersionArrayConverter()
            {
            }

            public override IEnumerable<TfsEngine.LocalVersion> Invoke(ClientLocalVersion[] localItems)
            {
                FSharpFunc<ClientLocalVersion, TfsEngine.LocalVersion> converter = new LocalVersionConverter();
                // Seq.map is lazy, so nothing is converted until the result is enumerated, and
                // each enumeration converts the array's current contents again.
                return SeqModule.Map<ClientLocalVersion, TfsEngine.LocalVersion>(converter, localItems);
            }
        }
    }
}
