/*
 * Builds a SrcSrvStreamSequence from everything its iteration needs: the indexing task, the info
 * files grouped under an optional workspace, a shared boolean reference cell, a regex, and the TFS
 * collection, server, workspace and pending changes. It also takes the enumerators over info
 * files, missing files, workspaces, pending changes and source lines, along with pc and current.
 * Every value is passed in from outside, so the caller fixes the starting state.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace SourceIndexing {
    internal static partial class IndexHelpers {
        internal sealed partial class SrcSrvStreamSequence {
            /// <summary>
            /// Copies each argument into the field of the same name, with no checks and no
            /// defaults, so null arguments stay null.
            /// </summary>
            public SrcSrvStreamSequence(TfsIndexerTasks.TfsIndex task, FSharpList<Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>>> infoFiles, FSharpRef<bool> indexed, Regex leadingDollarReg, IEnumerable<Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>>> infoFilesInTfs, Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>> info, FSharpOption<TfsEngine.IWorkspaceInfo> matchValue, string file, FSharpOption<TfsEngine.IWorkspaceInfo> unionCase, TfsEngine.IWorkspaceInfo wi, Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>> infoInTfs, TfsEngine.IWorkspaceInfo wiInTfs, TfsEngine.ITfsTeamProjectCollection tpc, TfsEngine.IVersionControlServer vcs, TfsEngine.IWorkspace wsp, IEnumerable<TfsEngine.PendingChange> pendingChanges, TfsEngine.PendingChange pend, IEnumerator<Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>>> infoFileEnum, IEnumerator<string> missingFileEnum, IEnumerator<Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>>> workspaceEnum, IEnumerator<TfsEngine.PendingChange> pendingChangeEnum, string sourceLine, IEnumerator<string> sourceLineEnum, int pc, string current) : base() {
                this.task = task;
                this.infoFiles = infoFiles;
                // Because indexed is an FSharpRef cell, a write through this field is seen by
                // every holder of the same cell, including the caller.
                this.indexed = indexed;
                this.leadingDollarReg = leadingDollarReg;
                this.infoFilesInTfs = infoFilesInTfs;
                this.info = info;
                this.matchValue = matchValue;
                this.file = file;
                this.unionCase = unionCase;
                this.wi = wi;
                this.infoInTfs = infoInTfs;
                this.wiInTfs = wiInTfs;
                this.tpc = tpc;
                this.vcs = vcs;
                this.wsp = wsp;
                this.pendingChanges = pendingChanges;
                this.pend = pend;
                // The enumerators are stored as passed, not opened here; whether they start null
                // or already positioned is up to the caller.
                this.infoFileEnum = infoFileEnum;
                this.missingFileEnum = missingFileEnum;
                this.workspaceEnum = workspaceEnum;
                this.pendingChangeEnum = pendingChangeEnum;
                this.sourceLine = sourceLine;
                this.sourceLineEnum = sourceLineEnum;
                this.pc = pc;
                this.current = current;
            }
        }
    }
}
