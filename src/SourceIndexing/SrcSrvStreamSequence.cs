using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace SourceIndexing {
    internal static partial class IndexHelpers {
        internal sealed partial class SrcSrvStreamSequence {
            public SrcSrvStreamSequence(TfsIndexerTasks.TfsIndex @this, FSharpList<Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>>> infoFiles, FSharpRef<bool> indexed, Regex firstCurrencyReg, IEnumerable<Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>>> infoFilesInTfs, Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>> info, FSharpOption<TfsEngine.IWorkspaceInfo> matchValue, string file, FSharpOption<TfsEngine.IWorkspaceInfo> unionCase, TfsEngine.IWorkspaceInfo wi, Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>> info0, TfsEngine.IWorkspaceInfo wi0, TfsEngine.ITfsTeamProjectCollection tpc, TfsEngine.IVersionControlServer vcs, TfsEngine.IWorkspace wsp, IEnumerable<TfsEngine.PendingChange> penddingChanges, TfsEngine.PendingChange pend, IEnumerator<Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>>> @enum, IEnumerator<string> enum0, IEnumerator<Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>>> enum1, IEnumerator<TfsEngine.PendingChange> enum2, string v, IEnumerator<string> enum3, int pc, string current) : base() {
                this.@this = @this;
                this.infoFiles = infoFiles;
                this.indexed = indexed;
                this.firstCurrencyReg = firstCurrencyReg;
                this.infoFilesInTfs = infoFilesInTfs;
                this.info = info;
                this.matchValue = matchValue;
                this.file = file;
                this.unionCase = unionCase;
                this.wi = wi;
                this.info0 = info0;
                this.wi0 = wi0;
                this.tpc = tpc;
                this.vcs = vcs;
                this.wsp = wsp;
                this.penddingChanges = penddingChanges;
                this.pend = pend;
                this.@enum = @enum;
                this.enum0 = enum0;
                this.enum1 = enum1;
                this.enum2 = enum2;
                this.v = v;
                this.enum3 = enum3;
                this.pc = pc;
                this.current = current;
            }
        }
    }
}
