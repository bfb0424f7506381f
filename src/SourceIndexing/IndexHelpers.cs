/*
 * Produces the text of a source-server stream for symbol files whose sources are kept in Team
 * Foundation Server, and reads lines from external tools. SrcSrvStreamSequence is a lazy state
 * machine that yields header lines, then one variable line per workspace server, then one line per
 * local file version that has no pending change. It uses WorkspaceInfoSequence to keep only
 * entries that have workspace info, and the F# closure classes to flatten, filter and format those
 * versions. Each generated sequence stores its progress in a pc field: GenerateNext resumes from
 * that state, and Close disposes whatever enumerators or connections that state still holds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;

namespace SourceIndexing { 
    internal static partial class IndexHelpers {
        /// <summary>
        /// Runs the tool at SrctoolPath with -r and the quoted symbol path, for example -r
        /// "C:\out\a.pdb", and returns what executeRead gives back. A path that itself contains
        /// quotes is not escaped.
        /// </summary>
        internal static IEnumerable<string> GetPdbSourceLines(TfsIndexerTasks.TfsIndex task, string pdb) {
          // PrintFormatToStringThen turns the format into a function that waits for the one
          // string, so nothing is formatted until Invoke on the next line.
          FSharpFunc<string, string> p = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("-r \"%s\""));
          string arguments = p.Invoke(pdb);
          // The lines are passed on exactly as executeRead returns them, with no filtering here.
          return task.executeRead(task.SrctoolPath, arguments);
        }
        internal static bool ContainsPendingChange(IEnumerable<TfsEngine.PendingChange> pendingChanges, string item) {
          // The item is lowercased once here, so each pending change only has to lowercase its own
          // path when compared.
          string lowerItem = item.ToLower();

          FSharpFunc<TfsEngine.PendingChange, bool> matcher =
                new PendingChangeMatcher(lowerItem);

          // Exists stops at the first match and returns false for an empty pendingChanges
          // sequence.
          return SeqModule.Exists<TfsEngine.PendingChange>(matcher, pendingChanges);
        }

        [Serializable]
        internal sealed class WorkspaceInfoSequence : GeneratedSequenceBase<Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>>> {
            /// <summary>
            /// The source list, and the only field a fresh enumerator copies.
            /// </summary>
            public FSharpList<Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>>> infoFiles;
            public Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>> infoFile;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<TfsEngine.IWorkspaceInfo> matchValue;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<TfsEngine.IWorkspaceInfo> unionCase;
            public TfsEngine.IWorkspaceInfo info;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>>> infoFileEnum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int pc;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>>  current;
            public WorkspaceInfoSequence(FSharpList<Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>>> infoFiles, Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>> infoFile, FSharpOption<TfsEngine.IWorkspaceInfo> matchValue, FSharpOption<TfsEngine.IWorkspaceInfo> unionCase, TfsEngine.IWorkspaceInfo info, IEnumerator<Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>>> infoFileEnum, int pc, Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>> current) : base() {
                this.infoFiles = infoFiles;
                this.infoFile = infoFile;
                this.matchValue = matchValue;
                this.unionCase = unionCase;
                this.info = info;
                this.infoFileEnum = infoFileEnum;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>>> next) {
                switch (pc) {
                    case 1:
                        return this.EndInfoFiles();
                    case 2:
                        // Resumed after a yield: the references to the yielded entry are dropped
                        // before the loop moves on.
                        this.info = null;
                        this.unionCase = null;
                        this.matchValue = null;
                        this.infoFile = null;
                        break;
                    case 3:
                        this.current = null;
                        return 0;
                    default:
                        // First call: opens the list enumerator and sets pc to 1, so Close knows
                        // it must dispose it.
                        this.infoFileEnum = ((IEnumerable<Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>>>) this.infoFiles).GetEnumerator();
                        this.pc = 1;
                        break;
                }
                while (this.infoFileEnum.MoveNext()) {
                    this.infoFile = this.infoFileEnum.Current;
                    this.matchValue = this.infoFile.Item1;
                    // An F# None is represented as null, so a non-null option is Some.
                    if (this.matchValue != null) {
                        this.unionCase = this.matchValue;
                        this.info = this.unionCase.Value;
                        this.pc = 2;
                        this.current = new Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>>(this.info, this.infoFile.Item2);
                        return 1;
                    }
                    // A None entry is cleared and skipped without yielding anything.
                    this.matchValue = null;
                    this.infoFile = null;
                }
                // Once the list is exhausted, the enumerator is released and 0 signals the end.
                return this.EndInfoFiles();
            }
            private int EndInfoFiles() {
                // pc becomes 3 before Dispose, so a Dispose that throws still leaves the sequence
                // finished and Close will not try again.
                this.pc = 3;
                LanguagePrimitives.IntrinsicFunctions.Dispose(this.infoFileEnum);
                this.infoFileEnum = null;
                this.current = null;
                return 0;
            }
            public override void Close() {
                Exception error = null;
                // The loop runs until pc is 3. An exception from Dispose is caught, unwrapped if
                // it carries a non-Exception object, and rethrown once the loop exits. pc is set
                // to 3 before Dispose, so the loop ends after one pass.
                while (this.pc != 3) {
                    try {
                        if (this.pc == 1 || this.pc == 2) {
                            this.pc = 3;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(this.infoFileEnum);
                        }
                        this.pc = 3;
                        this.current = null;
                    } catch (Exception exception) {
                        object wrapped = exception is RuntimeWrappedException ? ((RuntimeWrappedException) exception).WrappedException : (object) exception;
                        error = (Exception) wrapped;
                    }
                }
                if (error != null) {
                    throw error;
                }
            }
            public override bool CheckClose {
                get {
                    // True while the list enumerator may still be open, which is every state
                    // except 0 and 3.
                    switch (pc) {
                        case 0:
                        case 3:
                            return false;
                        default:
                            return true;
                    }
                }
            }
            [DebuggerNonUserCode()]
            public override Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>> LastGenerated {
                get { return this.current; }
            }
            [DebuggerNonUserCode()]
            public override IEnumerator<Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>>> GetFreshEnumerator() {
                // A fresh enumerator starts at pc 0 and shares only infoFiles.
                return new WorkspaceInfoSequence(this.infoFiles, null, null, null, null, null, 0, null);
            }
        }
        [Serializable()]
        internal class PendingChangeMatcher : FSharpFunc<TfsEngine.PendingChange, bool> {
            public string lowerItem;
            internal PendingChangeMatcher( string lowerItem) {
                this.lowerItem = lowerItem;
            }
            /// <summary>
            /// Compares paths ignoring case using the current culture, the same way
            /// ContainsPendingChange lowercases the item. A pending change with no local item
            /// matches no item.
            /// </summary>
            public override bool Invoke(TfsEngine.PendingChange pend) {
                return pend.LocalItem != null && string.Equals(pend.LocalItem.ToLower(), this.lowerItem);
            }
        }
        /// <summary>
        /// ClosureStage1 to ClosureStage4 feed a curried four-argument formatter one argument at a
        /// time. Each stage applies its argument to the inner function and wraps the partial result
        /// in the next stage. ClosureStage4 applies the final int and returns the string.
        /// </summary>
        [Serializable()]
        internal class ClosureStage4 : FSharpFunc<int, string> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<int,string> InnerIntFunc;
            internal ClosureStage4(FSharpFunc<int,string> innerIntFunc) {
                this.InnerIntFunc = innerIntFunc;
            }
            /// <summary>
            /// Applies the version, the last argument, and returns the finished line.
            /// </summary>
            public override string Invoke(int arg40) {
                return this.InnerIntFunc.Invoke(arg40);
            }
        }
        [Serializable()]
        internal class ClosureStage3 : FSharpFunc<string, FSharpFunc<int, string>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string,FSharpFunc<int,string>> InnerStringIntFunc;
            internal ClosureStage3(FSharpFunc<string,FSharpFunc<int,string>> innerStringIntFunc) {
                this.InnerStringIntFunc = innerStringIntFunc;
            }
            /// <summary>
            /// Applies the third argument, which LocalVersionMapper supplies as the server path.
            /// </summary>
            public override FSharpFunc<int,string> Invoke(string arg30) {
                FSharpFunc<int,string> inner = this.InnerStringIntFunc.Invoke(arg30);
                return new ClosureStage4(inner);
            }
        }
        [Serializable()]
        internal class ClosureStage2 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<int,string>>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string,FSharpFunc<string,FSharpFunc<int,string>>> InnerStringPairFunc;
            internal ClosureStage2(FSharpFunc<string,FSharpFunc<string,FSharpFunc<int,string>>> innerStringPairFunc) {
                this.InnerStringPairFunc = innerStringPairFunc;
            }
            /// <summary>
            /// Applies the second argument, the server variable name.
            /// </summary>
            public override FSharpFunc<string,FSharpFunc<int,string>> Invoke(string arg20) {
                FSharpFunc<string,FSharpFunc<int,string>> inner = this.InnerStringPairFunc.Invoke(arg20);
                return new ClosureStage3(inner);
            }
        }
        [Serializable()]
        internal class ClosureStage1 : FSharpFunc<string, FSharpFunc<string, FSharpFunc<string,FSharpFunc<int,string>>>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string,FSharpFunc<string,FSharpFunc<string,FSharpFunc<int,string>>>> InnerStringTripleFunc;
            internal ClosureStage1(FSharpFunc<string,FSharpFunc<string,FSharpFunc<string,FSharpFunc<int,string>>>> innerStringTripleFunc) {
                this.InnerStringTripleFunc = innerStringTripleFunc;
            }
            /// <summary>
            /// Applies the first argument, the local path, and hands the rest to ClosureStage2.
            /// </summary>
            public override FSharpFunc<string,FSharpFunc<string,FSharpFunc<int,string>>> Invoke(string arg10) {
                FSharpFunc<string,FSharpFunc<string,FSharpFunc<int,string>>> inner = this.InnerStringTripleFunc.Invoke(arg10);
                return new ClosureStage2(inner);
            }
        }
        [Serializable()]
        internal class LocalVersionMapper : FSharpFunc<TfsEngine.LocalVersion, IEnumerable<string>> {
            /// <summary>
            /// Ref cell shared with SrcSrvStreamSequence. It becomes true only when a line is
            /// actually produced, because the mapper runs lazily as sourceLineEnum advances.
            /// </summary>
            public FSharpRef<bool> indexed;
            public Regex leadingDollarReg;
            public TfsEngine.IWorkspaceInfo wi;
            public TfsEngine.IWorkspace wsp;
            internal LocalVersionMapper(FSharpRef<bool> indexed, Regex leadingDollarReg, TfsEngine.IWorkspaceInfo wi, TfsEngine.IWorkspace wsp) {
                this.indexed = indexed;
                this.leadingDollarReg = leadingDollarReg;
                this.wi = wi;
                this.wsp = wsp;
            }
            /// <summary>
            /// Builds one line in the form "local*variable*serverPath*version", for example
            /// "C:\src\a.cs*_HTTP___TFS_8080_TFS*Proj/a.cs*42". The server path has the first match
            /// of leadingDollarReg removed. Setting indexed on every call records that at least one
            /// file was indexed.
            /// </summary>
            public override IEnumerable<string> Invoke(TfsEngine.LocalVersion local) {
                this.indexed.contents = true;
                FSharpFunc<string,FSharpFunc<string,FSharpFunc<string,FSharpFunc<int,string>>>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string,FSharpFunc<string,FSharpFunc<string,FSharpFunc<int,string>>>>>(new PrintfFormat<FSharpFunc<string,FSharpFunc<string,FSharpFunc<string,FSharpFunc<int,string>>>>, Unit, string, string, Tuple<string, string, string, int>>("%s*%s*%s*%d"));
                return SeqModule.Singleton<string>(FSharpFunc<string, string>.InvokeFast<string, int, string>(new ClosureStage1(format), local.Item, "_" + Regex.Replace(this.wi.ServerUri.ToString(), "[^\\w]", "_").ToUpper(), this.leadingDollarReg.Replace(this.wsp.GetServerItemForLocalItem(local.Item), ""), local.Version));
            }
        }
        [Serializable()]
        internal class UnpendedVersionFilter : FSharpFunc<TfsEngine.LocalVersion, bool> {
            public IEnumerable<TfsEngine.PendingChange> pendingChanges;
            internal UnpendedVersionFilter(IEnumerable<TfsEngine.PendingChange> pendingChanges) {
                this.pendingChanges = pendingChanges;
            }
            public override bool Invoke(TfsEngine.LocalVersion local) {
                return !IndexHelpers.ContainsPendingChange(this.pendingChanges, local.Item);
            }
        }
        [Serializable()]
        internal class IdentityVersions : FSharpFunc<IEnumerable<TfsEngine.LocalVersion>, IEnumerable<TfsEngine.LocalVersion>> {
            internal IdentityVersions() {
            }
            public override IEnumerable<TfsEngine.LocalVersion> Invoke(IEnumerable<TfsEngine.LocalVersion> x) {
                return x;
            }
        }
        [Serializable()]
        internal sealed partial class SrcSrvStreamSequence : GeneratedSequenceBase<string> {
            public TfsIndexerTasks.TfsIndex task;
            /// <summary>
            /// An entry with None stands for files that are logged as not found in TFS; entries
            /// with Some give the workspace holding the listed files.
            /// </summary>
            public FSharpList<Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>>> infoFiles;
            public FSharpRef<bool> indexed;
            public Regex leadingDollarReg;
            /// <summary>
            /// Created in state 11 but enumerated only in state 17, so the Some entries are walked
            /// a second time, for the source lines.
            /// </summary>
            public IEnumerable<Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>>> infoFilesInTfs;
            public Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>> info;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<TfsEngine.IWorkspaceInfo> matchValue;
            public string file;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpOption<TfsEngine.IWorkspaceInfo> unionCase;
            public TfsEngine.IWorkspaceInfo wi;
            public Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>> infoInTfs;
            public TfsEngine.IWorkspaceInfo wiInTfs;
            public TfsEngine.ITfsTeamProjectCollection tpc;
            public TfsEngine.IVersionControlServer vcs;
            public TfsEngine.IWorkspace wsp;
            public IEnumerable<TfsEngine.PendingChange> pendingChanges;
            public TfsEngine.PendingChange pend;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>>> infoFileEnum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<string> missingFileEnum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<Tuple<TfsEngine.IWorkspaceInfo, FSharpList<string>>> workspaceEnum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<TfsEngine.PendingChange> pendingChangeEnum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string sourceLine;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public IEnumerator<string> sourceLineEnum;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int pc;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string current;
            public override int GenerateNext(ref IEnumerable<string> next) {
                switch (pc) {
                    case 1:
                        pc = 2;
                        current = "VERSION=3";
                        return 1;

                    case 2:
                        pc = 3;
                        current = "INDEXVERSION=2";
                        return 1;

                    case 3:
                        pc = 4;
                        current = "VERCTRL=Team Foundation Server";
                        return 1;

                    case 4:
                        pc = 5;
                        // Uses local time. In a custom format, "/" and ":" are replaced by the
                        // current culture's date and time separators.
                        FSharpFunc<string, string> dateFormat = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, string>>(new PrintfFormat<FSharpFunc<string, string>, Unit, string, string, string>("DATETIME=%s"));
                        this.current = dateFormat.Invoke(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"));
                        return 1;

                    case 5:
                        pc = 6;
                        current = "SRCSRV: variables ------------------------------------------";
                        return 1;

                    case 6:
                        pc = 7;
                        // var1 to var4 are the four star-separated fields of each source line from
                        // LocalVersionMapper: local path, server variable name, server path and
                        // version. %fnvar%(%var2%) looks up the workspace line to get the server
                        // URL, and "$" is put in front of the server path.
                        current = "TFS_EXTRACT_CMD=tf.exe view /version:%var4% /noprompt \"$%var3%\" /server:%fnvar%(%var2%) /console >%srcsrvtrg%";
                        return 1;

                    case 7:
                        pc = 8;
                        // %fnbksl% turns the server path's slashes into backslashes, so each file
                        // version is extracted to its own folder under %targ%.
                        current = "TFS_EXTRACT_TARGET=%targ%\\%var2%%fnbksl%(%var3%)\\%var4%\\%fnfile%(%var1%)";
                        return 1;

                    case 8:
                        pc = 9;
                        current = "SRCSRVVERCTRL=tfs";
                        return 1;

                    case 9:
                        pc = 10;
                        current = "SRCSRVERRDESC=access";
                        return 1;

                    case 10:
                        pc = 11;
                        current = "SRCSRVERRVAR=var2";
                        return 1;

                    case 11:
                        // A separate enumerator walks all of infoFiles here, including None
                        // entries, so their files can be logged.
                        infoFilesInTfs = new WorkspaceInfoSequence(infoFiles, null, null, null, null, null, 0, null);
                        this.infoFileEnum = ((IEnumerable<Tuple<FSharpOption<TfsEngine.IWorkspaceInfo>, FSharpList<string>>>) this.infoFiles).GetEnumerator();
                        this.pc = 12;
                        return this.NextWorkspaceLine();

                    case 12:
                        // Closes the workspace section and yields the SRCSRVTRG line.
                        return this.EndWorkspaceLines();

                    case 13:
                        // Resumes inside the missing-file logging: closes it, then continues with
                        // the next entry.
                        this.EndMissingFiles();
                        return this.NextWorkspaceLine();

                    case 14:
                        // Resumed after a workspace variable line was yielded.
                        this.wi = null;
                        this.unionCase = null;
                        this.matchValue = null;
                        this.info = null;
                        return this.NextWorkspaceLine();

                    case 15:
                        pc = 16;
                        current = "SRCSRVCMD=%TFS_extract_cmd%";
                        return 1;

                    case 16:
                        pc = 17;
                        this.current = "SRCSRV: source files ---------------------------------------";
                        return 1;

                    case 17:
                        // Second pass, over the Some entries only: one TFS collection is opened
                        // per entry.
                        workspaceEnum = infoFilesInTfs.GetEnumerator();
                        pc = 18;
                        return this.NextSourceLine();

                    case 18:
                        // Closes the source section and yields the end line.
                        return this.EndSourceLines();

                    case 19:
                        // Resumes with a collection still open: closes it and moves to the next
                        // entry.
                        this.EndCollection();
                        return this.NextSourceLine();

                    case 20:
                        // Resumes during the pending-change logging: builds the local-version
                        // pipeline and tries its first line.
                        this.StartLocalVersions();
                        if (this.NextLocalVersion()) {
                            return 1;
                        }
                        this.EndLocalVersions();
                        this.EndCollection();
                        return this.NextSourceLine();

                    case 21:
                        // Resumes with the pipeline open: closes it and the collection, then moves
                        // on.
                        this.EndLocalVersions();
                        this.EndCollection();
                        return this.NextSourceLine();

                    // Resuming after a source line was yielded; sourceLine is cleared and the next
                    // local version is tried before this collection is closed.
                    case 22:
                        this.sourceLine = null;
                        if (this.NextLocalVersion()) {
                            return 1;
                        }
                        this.EndLocalVersions();
                        this.EndCollection();
                        return this.NextSourceLine();

                    case 23:
                        // The end line has already been yielded, so the filtered view is released
                        // and the sequence stops.
                        this.infoFilesInTfs = null;
                        this.pc = 24;
                        this.current = null;
                        return 0;

                    case 24:
                        this.current = null;
                        return 0;

                    default:
                        // First call: yields the opening line of the ini section.
                        pc = 1;
                        current = "SRCSRV: ini ------------------------------------------------";
                        return 1;
                }
            }
            /// <summary>
            /// For each infoFiles entry, a Some entry yields one variable line and returns with pc
            /// 14. A None entry logs a warning for every file in its list and yields nothing. For
            /// example, [(None, ["x.cs"; "y.cs"]); (Some w, files)] logs two warnings, then yields
            /// w's line.
            /// </summary>
            private int NextWorkspaceLine() {
                while (this.infoFileEnum.MoveNext()) {
                    this.info = this.infoFileEnum.Current;
                    this.matchValue = this.info.Item1;
                    if (this.matchValue != null) {
                        this.unionCase = this.matchValue;
                        this.wi = this.unionCase.Value;
                        this.pc = 14;
                        FSharpFunc<string, FSharpFunc<string, string>> format = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string, Tuple<string, string>>("%s=%s"));
                        string str = "_" + Regex.Replace(this.wi.ServerUri.ToString(), "[^\\w]", "_").ToUpper();
                        this.current = format.Invoke(str).Invoke(this.wi.ServerUri.ToString());
                        return 1;
                    }
                    this.missingFileEnum = ((IEnumerable<string>) this.info.Item2).GetEnumerator();
                    // pc 13 marks missingFileEnum as open, so Close disposes it if logging throws.
                    this.pc = 13;
                    while (this.missingFileEnum.MoveNext()) {
                        this.file = this.missingFileEnum.Current;
                        this.task.Log.LogWarning("File {0} not found in TFS.", new object[1]
                        {
                            this.file
                        });
                        this.file = null;
                    }
                    this.EndMissingFiles();
                }
                return this.EndWorkspaceLines();
            }
            private void EndMissingFiles() {
                // Returns to state 12, where only the list enumerator remains open.
                this.pc = 12;
                LanguagePrimitives.IntrinsicFunctions.Dispose(this.missingFileEnum);
                this.missingFileEnum = null;
                this.matchValue = null;
                this.info = null;
            }
            private int EndWorkspaceLines() {
                // pc is set to 24 before Dispose, so a failure there leaves the sequence finished.
                // Then the first line of the variables trailer is yielded.
                this.pc = 24;
                LanguagePrimitives.IntrinsicFunctions.Dispose(this.infoFileEnum);
                this.infoFileEnum = null;
                this.pc = 15;
                this.current = "SRCSRVTRG=%TFS_extract_target%";
                return 1;
            }
            /// <summary>
            /// For each workspace in TFS, opens its team project collection, version control server
            /// and workspace, then logs every pending change among the entry's files as checked
            /// out. It then yields lines for the local versions of the remaining files. An entry
            /// with no lines is closed, and the loop moves to the next entry.
            /// </summary>
            private int NextSourceLine() {
                while (this.workspaceEnum.MoveNext()) {
                    this.infoInTfs = this.workspaceEnum.Current;
                    this.wiInTfs = this.infoInTfs.Item1;
                    FSharpOption<TfsEngine.ITfsEngine> engine = this.task.tfsEngine;
                    // A None engine is null here. The check runs for each entry, and the exception
                    // ends the enumeration.
                    if (engine == null) {
                        throw new Exception("TFS Engine not initialized");
                    }
                    this.tpc = engine.Value.TfsTeamProjectCollection(this.wiInTfs.ServerUri);
                    // pc 19 from the moment tpc is held, so Close disposes it if any later call
                    // throws.
                    this.pc = 19;
                    this.vcs = this.tpc.GetVersionControlServer();
                    this.wsp = this.vcs.GetWorkspace(this.wiInTfs);
                    this.pendingChanges = this.wsp.GetPendingChanges(this.infoInTfs.Item2);
                    this.pendingChangeEnum = this.pendingChanges.GetEnumerator();
                    // pc 20 marks pendingChangeEnum as open while warnings are logged.
                    this.pc = 20;
                    while (this.pendingChangeEnum.MoveNext()) {
                        this.pend = this.pendingChangeEnum.Current;
                        this.task.Log.LogWarning("File {0} is checked out and will not be indexed.", new object[1]
                        {
                            this.pend.LocalItem
                        });
                        this.pend = null;
                    }
                    this.StartLocalVersions();
                    if (this.NextLocalVersion()) {
                        return 1;
                    }
                    this.EndLocalVersions();
                    this.EndCollection();
                }
                return this.EndSourceLines();
            }
            /// <summary>
            /// Disposes the pending-change enumerator, then builds the pipeline: local versions of
            /// the entry's files, flattened, filtered to those with no pending change, and mapped
            /// to one line each. GetLocalVersions is called here; the filter and mapper run only as
            /// sourceLineEnum advances.
            /// </summary>
            private void StartLocalVersions() {
                this.pc = 19;
                LanguagePrimitives.IntrinsicFunctions.Dispose(this.pendingChangeEnum);
                this.pendingChangeEnum = null;
                this.sourceLineEnum = SeqModule.Collect<TfsEngine.LocalVersion, IEnumerable<string>, string>(new LocalVersionMapper(this.indexed, this.leadingDollarReg, this.wiInTfs, this.wsp), SeqModule.Filter<TfsEngine.LocalVersion>(new UnpendedVersionFilter(this.pendingChanges), SeqModule.Collect<IEnumerable<TfsEngine.LocalVersion>, IEnumerable<TfsEngine.LocalVersion>, TfsEngine.LocalVersion>(new IdentityVersions(), this.wsp.GetLocalVersions(this.infoInTfs.Item2)))).GetEnumerator();
                this.pc = 21;
            }
            /// <summary>
            /// On success, pc 22 records that a line was yielded. On false, pc stays 21, and the
            /// caller closes the pipeline and collection.
            /// </summary>
            private bool NextLocalVersion() {
                if (!this.sourceLineEnum.MoveNext()) {
                    return false;
                }
                this.sourceLine = this.sourceLineEnum.Current;
                this.pc = 22;
                this.current = this.sourceLine;
                return true;
            }
            private void EndLocalVersions() {
                // Back to state 19: the collection in tpc stays open until EndCollection.
                this.pc = 19;
                LanguagePrimitives.IntrinsicFunctions.Dispose(this.sourceLineEnum);
                this.sourceLineEnum = null;
                this.pendingChanges = null;
                this.wsp = null;
                this.vcs = null;
            }
            private void EndCollection() {
                // The collection is disposed after each entry, and pc 18 lets the loop continue
                // with workspaceEnum.
                this.pc = 18;
                LanguagePrimitives.IntrinsicFunctions.Dispose(this.tpc);
                this.tpc = null;
                this.wiInTfs = null;
                this.infoInTfs = null;
            }
            private int EndSourceLines() {
                // As in EndWorkspaceLines, pc 24 precedes Dispose, and the end line is yielded
                // with pc 23.
                this.pc = 24;
                LanguagePrimitives.IntrinsicFunctions.Dispose(this.workspaceEnum);
                this.workspaceEnum = null;
                this.pc = 23;
                this.current = "SRCSRV: end ------------------------------------------------";
                return 1;
            }
            public override void Close() {
                Exception error = null;
                // Disposes resources from the innermost state outward, based on the state read at
                // the start of each pass. From 22, it disposes sourceLineEnum, tpc and
                // workspaceEnum. If Dispose of sourceLineEnum throws, pc is already 19, so the
                // next pass disposes tpc and workspaceEnum. The last exception is rethrown after
                // pc reaches 24.
                while (this.pc != 24) {
                    try {
                        int state = this.pc;
                        if (state == 20) {
                            this.pc = 19;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(this.pendingChangeEnum);
                        }
                        if (state == 21 || state == 22) {
                            this.pc = 19;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(this.sourceLineEnum);
                        }
                        if (state >= 19 && state <= 22) {
                            this.pc = 18;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(this.tpc);
                        }
                        if (state >= 18 && state <= 22) {
                            this.pc = 24;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(this.workspaceEnum);
                        }
                        if (state == 13) {
                            this.pc = 12;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(this.missingFileEnum);
                        }
                        if (state >= 12 && state <= 14) {
                            this.pc = 24;
                            LanguagePrimitives.IntrinsicFunctions.Dispose(this.infoFileEnum);
                        }
                        this.pc = 24;
                        this.current = null;
                    } catch (Exception exception) {
                        object wrapped = exception is RuntimeWrappedException ? ((RuntimeWrappedException) exception).WrappedException : (object) exception;
                        error = (Exception) wrapped;
                    }
                }
                if (error != null) {
                    throw error;
                }
            }
            public override bool CheckClose {
                get {
                    // True only in states that hold an open enumerator or collection.
                    switch (pc) {
                        case 12:
                        case 13:
                        case 14:
                        case 18:
                        case 19:
                        case 20:
                        case 21:
                        case 22:
                            return true;
                        default:
                            return false;
                    }
                }
            }
            [DebuggerNonUserCode()]
            public override string LastGenerated {
                get { return this.current; }
            }
            [DebuggerNonUserCode()]
            public override IEnumerator<string> GetFreshEnumerator() {
                // Every new enumeration starts again at pc 0 and shares only this.task,
                // infoFiles, the indexed flag and the regex, so the header is emitted again and
                // the workspaces are queried again.
                return new SrcSrvStreamSequence(this.task, this.infoFiles, this.indexed, this.leadingDollarReg, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, 0, null);
            }
        }
        /// <summary>
        /// StringClosure1 and StringClosure2 split a curried two-string function the same way as
        /// the ClosureStage classes. StringClosure1 applies the first string and wraps the rest in
        /// StringClosure2, which applies the second.
        /// </summary>
        [Serializable()]
        internal class StringClosure2 : FSharpFunc<string, string> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, string> InnerStringFunc;
            internal StringClosure2(FSharpFunc<string, string> innerStringFunc) {
                this.InnerStringFunc = innerStringFunc;
            }
            public override string Invoke(string arg20) {
                return this.InnerStringFunc.Invoke(arg20);
            }

        }
        [Serializable()]
        internal class StringClosure1 : FSharpFunc<string, FSharpFunc<string, string>> {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public FSharpFunc<string, FSharpFunc<string, string>> InnerStringCurriedFunc;
            internal StringClosure1(FSharpFunc<string, FSharpFunc<string, string>> innerStringCurriedFunc) {
                this.InnerStringCurriedFunc = innerStringCurriedFunc;
            }
            public override FSharpFunc<string, string> Invoke(string arg10) {
                FSharpFunc<string, string> inner = this.InnerStringCurriedFunc.Invoke(arg10);
                return new StringClosure2(inner);
            }
        }
        [Serializable()]
        internal sealed class ProcessLineSequence : GeneratedSequenceBase<string> {
            public Process proc;
            /// <summary>
            /// Ref cell holding the last line read; a fresh enumerator shares it.
            /// </summary>
            public FSharpRef<string> line;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public int pc;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            public string current;
            public ProcessLineSequence(Process proc, FSharpRef<string> line, int pc, string current) : base() {
                this.proc = proc;
                this.line = line;
                this.pc = pc;
                this.current = current;
            }
            public override int GenerateNext(ref IEnumerable<string> next) {
                switch (pc) {
                    case 2:
                    this.current = null;
                    return 0;
                    default:
                    // ReadLine blocks until a full line or the end of the stream is available.
                    this.line.contents = this.proc.StandardOutput.ReadLine();
                    break;
                }
                if (this.line.contents != null) {
                    this.pc = 1;
                    this.current = this.line.contents;
                    return 1;
                }
                this.pc = 2;
                this.current = null;
                return 0;
            }
            public override void Close() {
                // Only marks the sequence finished; the process and its stream are left as they
                // are.
                this.pc = 2;
            }
            public override bool CheckClose {
                // Nothing is held that would need disposing.
                get { return false; }
            }
            [DebuggerNonUserCode()]
            public override string LastGenerated {
                get { return this.current; }
            }
            [DebuggerNonUserCode()]
            public override IEnumerator<string> GetFreshEnumerator() {
                // Reads from the same process stream, so it continues after the lines already
                // consumed instead of starting over.
                return new ProcessLineSequence(this.proc, this.line, 0, null);
            }
        }
    }
}
