/*
 * Generates the lines of a srcsrv stream that maps each local source file listed in a pdb to a TFS
 * server item and version, plus the small helpers it uses. PdbSourceLister runs srctool to list a
 * pdb's source files, and WorkspaceLookup finds the TFS workspace of each file. SrcSrvStreamLines
 * takes the resulting list of (optional workspace, files) pairs and yields the ini, variables,
 * source files and end sections in order, using WorkspaceFileSequence to keep only pairs that have
 * a workspace. Each sequence class is a resumable state machine whose `pc` field records where the
 * next GenerateNext call continues. ProcessOutputLines turns a process's standard output into a
 * lazy sequence of lines.
 */
namespace SourceIndexing{
  internal static partial class SourceIndexFunctions{
    // Lists the source files recorded in a pdb, using srctool.
[System.Serializable]
internal class PdbSourceLister: Microsoft.FSharp.Core.FSharpFunc<string,System.Collections.Generic.IEnumerable<string>> {
/// <summary>
/// Owning task instance; it supplies the srctool path and the process runner.
/// </summary>
public TfsIndexerTasks.TfsIndex @this;

/// <summary>
/// Builds the srctool arguments from the pdb path and returns what `executeRead` yields for that
/// command. For a pdb "a.pdb" the argument string is `-r "a.pdb"`; the quotes keep paths that
/// contain spaces as one argument.
/// </summary>
public override System.Collections.Generic.IEnumerable<string> Invoke(string pdb) {
string v;
Microsoft.FSharp.Core.FSharpFunc<string,string> x=
Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<string,string>>(
(Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string,string>,Microsoft.FSharp.Core.Unit,string,string>)
  (new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string,string>,Microsoft.FSharp.Core.Unit,string,string,string>(
    "-r \"%s\"")));
string y=pdb;
v=x.Invoke(y);
// How lazily the lines arrive depends on `executeRead`, which is not part of this class.
return @this.executeRead(@this.srctoolPath,v);
}}

    // Gets the TFS workspace info of a file, if the file belongs to one.
[System.Serializable]
internal class WorkspaceLookup: Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>> {
/// <summary>
/// Engine used for the lookup; Invoke adds nothing to its result, so a file outside any workspace
/// yields whatever option the engine returns for it.
/// </summary>
public TfsEngine.ITfsEngine engine;

internal WorkspaceLookup(TfsEngine.ITfsEngine engine) {
this.engine=engine;
}

public override Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo> Invoke(string file) {
return engine.GetLocalWorkspaceInfo(file);
}}

/// <summary>
/// Turns a workspace's server URI into a srcsrv variable name. Every character that is not a word
/// character is replaced by an underscore, the result is upper-cased and an underscore is prefixed.
/// For a URI whose text is "a.b:1/c" the name is "_A_B_1_C". Two workspaces on the same server get
/// the same name, so their source lines share one variable.
/// </summary>
[System.Serializable]
internal class ServerKeyBuilder: Microsoft.FSharp.Core.FSharpFunc<TfsEngine.IWorkspaceInfo,string> {
internal ServerKeyBuilder() {
}

public override string Invoke(TfsEngine.IWorkspaceInfo wi) {
return
"_"+System.Text.RegularExpressions.Regex.Replace(wi.ServerUri.ToString(),"[^\\w]","_").ToUpper();
}}

/// <summary>
/// Lazily yields (workspace, files) for each entry of `infoFiles` whose workspace option is Some,
/// dropping entries with None. `pc` is 0 before the first step, 2 after an item has been yielded
/// and 3 once the list is exhausted or the sequence has been closed.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayoutAttribute(
System.Runtime.InteropServices.LayoutKind.Auto,CharSet=System.Runtime.InteropServices.CharSet.Auto)]
[System.Runtime.CompilerServices.SpecialName]
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class WorkspaceFileSequence: Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<System.Tuple<TfsEngine.IWorkspaceInfo,System.Collections.Generic.IEnumerable<string>>> {
/// <summary>
/// Input list captured at construction; GetFreshEnumerator reuses it for every new enumeration.
/// </summary>
public Microsoft.FSharp.Collections.FSharpList<System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>> infoFiles;
public System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>> infoFile;
/// <summary>
/// `infoFile`, `info`, `matchValue` and `unionCase` hold the current entry between calls and are
/// cleared before the next entry is read.
/// </summary>
public TfsEngine.IWorkspaceInfo info;
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo> matchValue;
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo> unionCase;
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public System.Collections.Generic.IEnumerator<System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>> @enum;
/// <summary>
/// Resume point of the state machine, using the values listed on the class.
/// </summary>
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public int pc;
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public System.Tuple<TfsEngine.IWorkspaceInfo,System.Collections.Generic.IEnumerable<string>> current;

/// <summary>
/// All state is passed in so that GetFreshEnumerator can build a fresh instance starting at `pc` 0.
/// </summary>
public WorkspaceFileSequence(Microsoft.FSharp.Collections.FSharpList<System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>> infoFiles,System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>> infoFile,TfsEngine.IWorkspaceInfo info,Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo> matchValue,Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo> unionCase,System.Collections.Generic.IEnumerator<System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>> @enum,int pc,System.Tuple<TfsEngine.IWorkspaceInfo,System.Collections.Generic.IEnumerable<string>> current) {
this.infoFiles=infoFiles;
this.infoFile=infoFile;
this.info=info;
this.matchValue=matchValue;
this.unionCase=unionCase;
this.@enum=@enum;
this.pc=pc;
this.current=current;
}

/// <summary>
/// Returns 1 after storing the next item in `current`, or 0 when there is nothing more; `next` is
/// never set.
/// </summary>
public override int GenerateNext(ref System.Collections.Generic.IEnumerable<System.Tuple<TfsEngine.IWorkspaceInfo,System.Collections.Generic.IEnumerable<string>>> next) {
// A finished sequence keeps returning 0 without touching the enumerator, which has already been
// disposed.
if(pc==3)
{
current=null;
return 0;
}
bool running=pc!=1;
// Resuming after a yield: drop the previous entry's references, then continue the loop below on
// the same enumerator.
if(pc==2)
{
info=null;
unionCase=null;
matchValue=null;
infoFile=null;
}
else if(running)
{
// First call only: start enumerating the captured list.
@enum=
((System.Collections.Generic.IEnumerable<System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>>)infoFiles).GetEnumerator();
pc=
1;
}
while(running&&@enum.MoveNext())
{
infoFile=@enum.Current;
matchValue=Microsoft.FSharp.Core.Operators.Fst<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>(infoFile);
// A null option is None, meaning the files of this entry are not in TFS, so the entry is skipped.
if(matchValue!=null)
{
unionCase=matchValue;
info=unionCase.Value;
// Set before returning so the next call takes the resume branch above.
pc=
2;
current=
new System.Tuple<TfsEngine.IWorkspaceInfo,System.Collections.Generic.IEnumerable<string>>(info,Microsoft.FSharp.Core.Operators.Snd<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>(infoFile));
return 1;
}
matchValue=null;
infoFile=null;
}
// The state is set to finished before disposing, so Close will not dispose the enumerator again.
pc=
3;
Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<System.Collections.Generic.IEnumerator<System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>>>(@enum);
@enum=
null;
current=
null;
return 0;
}

/// <summary>
/// Releases the list enumerator if enumeration had started. The loop ends once `pc` is 3. An
/// exception from Dispose is kept, unwrapped from RuntimeWrappedException when it carries a
/// non-Exception object, and rethrown after the state is final.
/// </summary>
public override void Close() {
System.Exception v=null;
while(pc!=3)
{
try{
// At `pc` 0 no enumerator has been created yet, so there is nothing to dispose.
if(pc!=0)
{
pc=
3;
Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<System.Collections.Generic.IEnumerator<System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>>>(@enum);
}
pc=
3;
current=
null;
}
catch(System.Exception ex){
v=ex is System.Runtime.CompilerServices.RuntimeWrappedException?(System.Exception)((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException:ex;
}
}
if(v!=null)
{
throw v;
}}

/// <summary>
/// True only while an enumerator may be open, that is, after the first step and before the end.
/// </summary>
public override bool CheckClose {
get {
switch(pc){
case 0:
case 3:
return false;
default:
return true;
}}}

[System.Diagnostics.DebuggerNonUserCodeAttribute]
public override System.Tuple<TfsEngine.IWorkspaceInfo,System.Collections.Generic.IEnumerable<string>> LastGenerated {
get {
return current;
}}

/// <summary>
/// Returns a new instance over the same list with all iteration state reset, so each enumeration
/// starts from the first entry.
/// </summary>
[System.Diagnostics.DebuggerNonUserCodeAttribute]
public override System.Collections.Generic.IEnumerator<System.Tuple<TfsEngine.IWorkspaceInfo,System.Collections.Generic.IEnumerable<string>>> GetFreshEnumerator() {
Microsoft.FSharp.Collections.FSharpList<System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>> x=
infoFiles;
Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo> v=
null;
return
new WorkspaceFileSequence(x,null,null,null,v,null,0,null);
}}

/// <summary>
/// Case-insensitive match of a pending change against one local path. The caller must pass
/// `lowerItem` already lower-cased, because only the change's path is lowered here.
/// </summary>
[System.Serializable]
internal class PendingChangeMatcher: Microsoft.FSharp.Core.FSharpFunc<TfsEngine.PendingChange,bool> {
public string lowerItem;

internal PendingChangeMatcher(string lowerItem) {
this.lowerItem=lowerItem;
}

public override bool Invoke(TfsEngine.PendingChange pend) {
return string.Equals(pend.LocalItem.ToLower(),lowerItem);
}}

/// <summary>
/// Tells whether any pending change in the captured sequence has the given local path, comparing
/// lower-cased text. The sequence is enumerated again on every call.
/// </summary>
[System.Serializable]
internal class PendingItemPredicate: Microsoft.FSharp.Core.FSharpFunc<string,bool> {
public System.Collections.Generic.IEnumerable<TfsEngine.PendingChange> penddingChanges;

internal PendingItemPredicate(System.Collections.Generic.IEnumerable<TfsEngine.PendingChange> penddingChanges) {
this.penddingChanges=penddingChanges;
}

/// <summary>
/// For example, "C:\Src\A.cs" and a pending change on "c:\src\a.cs" both lower to the same text, so
/// the item counts as pending.
/// </summary>
public override bool Invoke(string item) {
string v=item.ToLower();
return
Microsoft.FSharp.Collections.SeqModule.Exists<TfsEngine.PendingChange>(
new PendingChangeMatcher(v),penddingChanges);
}}

/// <summary>
/// Keeps a local version only when its item has no pending change, so checked-out files get no
/// source line.
/// </summary>
[System.Serializable]
internal class NotPendingFilter: Microsoft.FSharp.Core.FSharpFunc<TfsEngine.LocalVersion,bool> {
public Microsoft.FSharp.Core.FSharpFunc<string,bool> isPedding;

internal NotPendingFilter(Microsoft.FSharp.Core.FSharpFunc<string,bool> isPedding) {
this.isPedding=isPedding;
}

public override bool Invoke(TfsEngine.LocalVersion local) {
return !isPedding.Invoke(local.Item);
}}

/// <summary>
/// Identity mapping used with Seq.collect to flatten a sequence of local-version sequences into one
/// sequence.
/// </summary>
[System.Serializable]
internal class IdentityLocalVersions: Microsoft.FSharp.Core.FSharpFunc<System.Collections.Generic.IEnumerable<TfsEngine.LocalVersion>,System.Collections.Generic.IEnumerable<TfsEngine.LocalVersion>> {
internal IdentityLocalVersions() {
}

public override System.Collections.Generic.IEnumerable<TfsEngine.LocalVersion> Invoke(System.Collections.Generic.IEnumerable<TfsEngine.LocalVersion> x) {
return Microsoft.FSharp.Core.Operators.Identity<System.Collections.Generic.IEnumerable<TfsEngine.LocalVersion>>(x);
}}

/// <summary>
/// BoundIntFormatter, BoundStringIntFormatter, BoundTwoStringFormatter and CurriedFormatterFactory
/// wrap a curried formatter one argument at a time. This lets the "%s*%s*%s*%d" formatter be
/// applied to three strings and an int through InvokeFast.
/// </summary>
[System.Serializable]
internal class BoundIntFormatter: Microsoft.FSharp.Core.FSharpFunc<int,string> {
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Core.FSharpFunc<int,string> intFormatFunc;

internal BoundIntFormatter(Microsoft.FSharp.Core.FSharpFunc<int,string> intFormatFunc) {
this.intFormatFunc=intFormatFunc;
}

public override string Invoke(int arg) {
return intFormatFunc.Invoke(arg);
}}

[System.Serializable]
internal class BoundStringIntFormatter: Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>> {
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>> stringToIntFunc;

internal BoundStringIntFormatter(Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>> stringToIntFunc) {
this.stringToIntFunc=stringToIntFunc;
}

public override Microsoft.FSharp.Core.FSharpFunc<int,string> Invoke(string arg) {
Microsoft.FSharp.Core.FSharpFunc<int,string> intFormatFunc=
stringToIntFunc.Invoke(arg);
return new BoundIntFormatter(intFormatFunc);
}}

/// <summary>
/// Forwards the first string argument, then wraps the returned function so the remaining string and
/// int can be applied.
/// </summary>
[System.Serializable]
internal class BoundTwoStringFormatter: Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>>> {
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>>> stringPairFunc;

internal BoundTwoStringFormatter(Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>>> stringPairFunc) {
this.stringPairFunc=stringPairFunc;
}

public override Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>> Invoke(string arg) {
Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>> stringToIntFunc=
stringPairFunc.Invoke(arg);
return new BoundStringIntFormatter(stringToIntFunc);
}}

/// <summary>
/// Outermost wrapper; each Invoke applies one argument to the wrapped function and wraps the result
/// in the next narrower wrapper.
/// </summary>
[System.Serializable]
internal class CurriedFormatterFactory: Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>>>> {
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>>>> curriedFormatFunc;

internal CurriedFormatterFactory(Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>>>> curriedFormatFunc) {
this.curriedFormatFunc=curriedFormatFunc;
}

public override Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>>> Invoke(string arg) {
Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>>> stringPairFunc=
curriedFormatFunc.Invoke(arg);
return new BoundTwoStringFormatter(stringPairFunc);
}}

    // Create the ini file content
    // SRCSRV: ini ------------------------------------------------    
    // SRCSRV: variables ------------------------------------------    
    // SRCSRV: source files ---------------------------------------        
[System.Serializable]
[System.Runtime.InteropServices.StructLayoutAttribute(
System.Runtime.InteropServices.LayoutKind.Auto,CharSet=System.Runtime.InteropServices.CharSet.Auto)]
[System.Runtime.CompilerServices.SpecialName]
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed partial class SrcSrvStreamLines: Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<string> {
/// <summary>
/// Owning task; provides the logger and the optional TFS engine.
/// </summary>
public TfsIndexerTasks.TfsIndex @this;
public Microsoft.FSharp.Collections.FSharpList<System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>> infoFiles;
/// <summary>
/// Maps a workspace to its srcsrv variable name. It is used both for the variable definition lines
/// and for the second field of every source line, so the two always agree.
/// </summary>
public Microsoft.FSharp.Core.FSharpFunc<TfsEngine.IWorkspaceInfo,string> serverName;
/// <summary>
/// Shared cell that is set to true when a source line is produced; the code that supplied it can
/// read it after enumeration.
/// </summary>
public Microsoft.FSharp.Core.FSharpRef<bool> indexed;
/// <summary>
/// Regex whose matches are removed from each server item before it is written as the third field of
/// a source line.
/// </summary>
public System.Text.RegularExpressions.Regex firstCurrencyReg;
/// <summary>
/// Filtered (workspace, files) pairs used by the source files section; it is created before the
/// variables section runs.
/// </summary>
public System.Collections.Generic.IEnumerable<System.Tuple<TfsEngine.IWorkspaceInfo,System.Collections.Generic.IEnumerable<string>>> infoFilesInTfs;
public System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>> info;
public string file;
public TfsEngine.IWorkspaceInfo wi;
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo> matchValue;
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo> unionCase;
public System.Tuple<TfsEngine.IWorkspaceInfo,System.Collections.Generic.IEnumerable<string>> info0;
public TfsEngine.IWorkspaceInfo wi0;
public TfsEngine.ITfsTeamProjectCollection tpc;
public TfsEngine.IVersionControlServer vcs;
public TfsEngine.IWorkspace wsp;
public System.Collections.Generic.IEnumerable<TfsEngine.PendingChange> penddingChanges;
public TfsEngine.PendingChange pend;
public Microsoft.FSharp.Core.FSharpFunc<string,bool> isPedding;
public System.Collections.Generic.IEnumerable<TfsEngine.LocalVersion> locals;
public TfsEngine.LocalVersion local;
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public System.Collections.Generic.IEnumerator<System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>> @enum;
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public System.Collections.Generic.IEnumerator<string> enum0;
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public System.Collections.Generic.IEnumerator<System.Tuple<TfsEngine.IWorkspaceInfo,System.Collections.Generic.IEnumerable<string>>> enum1;
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public System.Collections.Generic.IEnumerator<TfsEngine.PendingChange> enum2;
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public System.Collections.Generic.IEnumerator<TfsEngine.LocalVersion> enum3;
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public int pc;
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public string current;

/// <summary>
/// Each call yields exactly one line into `current` and returns 1, or returns 0 once the end line
/// has been passed. The switch resumes at the step after the last line yielded.
/// </summary>
public override int GenerateNext(ref System.Collections.Generic.IEnumerable<string> next) {
switch(pc){
case 1:
pc=
2;
current=
"VERSION=3";
return 1;
case 2:
pc=
3;
current=
"INDEXVERSION=2";
return 1;
case 3:
pc=
4;
current=
"VERCTRL=Team Foundation Server";
return 1;
case 4:
{
pc=
5;
Microsoft.FSharp.Core.FSharpFunc<string,string> format=
Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<string,string>>(
  new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string,string>,Microsoft.FSharp.Core.Unit,string,string,string>(
    "DATETIME=%s"));
// Stamps the stream with the local time at the moment this line is generated, for example
// "DATETIME=2000/01/02 03:04:05.678" for that clock value.
current=
format.Invoke(System.DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"));
return 1;
}
case 5:
pc=
6;
current=
"SRCSRV: variables ------------------------------------------";
return 1;
case 6:
pc=
7;
// srcsrv command template. Per the srcsrv format, var1 to var4 are the four '*' separated fields
// of each source line (local path, server variable name, server item, version). `%fnvar%(%var2%)`
// reads the server variable named in field two to get the server URI.
current=
"TFS_EXTRACT_CMD=tf.exe view /version:%var4% /noprompt \"$%var3%\" /server:%fnvar%(%var2%) /console >%srcsrvtrg%";
return 1;
case 7:
pc=
8;
// Local cache path built from the server variable name, the server item with backslashes and the
// version, ending in the file name of the local path.
current=
"TFS_EXTRACT_TARGET=%targ%\\%var2%%fnbksl%(%var3%)\\%var4%\\%fnfile%(%var1%)";
return 1;
case 8:
pc=
9;
current=
"SRCSRVVERCTRL=tfs";
return 1;
case 9:
pc=
10;
current=
"SRCSRVERRDESC=access";
return 1;
case 10:
pc=
11;
// Tells srcsrv to report access errors using the value of var2, the server variable name of the
// failing line.
current=
"SRCSRVERRVAR=var2";
return 1;
case 11:
// The filtered sequence is lazy; it is only enumerated in the source files section.
infoFilesInTfs=
new WorkspaceFileSequence(infoFiles,null,null,null,null,null,0,null);
@enum=
((System.Collections.Generic.IEnumerable<System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>>)infoFiles).GetEnumerator();
pc=
12;
// Starts the variables loop on `infoFiles`, yielding one definition line per entry that has a
// workspace.
return NextServerVariableLine();
case 12:
return FinishServerVariables();
// Resumes after the per-file warning loop: it releases that loop's enumerator and moves on to the
// next entry.
case 13:
pc=
12;
Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<System.Collections.Generic.IEnumerator<string>>(enum0);
enum0=
null;
matchValue=
null;
info=
null;
return NextServerVariableLine();
// Resumes after a variable line was yielded; clears the entry's references and continues with the
// next entry.
case 14:
wi=null;
unionCase=
null;
matchValue=
null;
info=
null;
return NextServerVariableLine();
// SRCSRVCMD points srcsrv at the TFS extract command defined above.
case 15:
pc=
16;
current=
"SRCSRVCMD=%TFS_extract_cmd%";
return 1;
case 16:
pc=
17;
current=
"SRCSRV: source files ---------------------------------------";
return 1;
// Starts the source files section over the entries that have a workspace.
case 17:
enum1=
infoFilesInTfs.GetEnumerator();
pc=
18;
return NextWorkspaceLine();
case 18:
return FinishSourceFiles();
// A workspace's local versions are exhausted: release its project collection and advance to the
// next workspace.
case 19:
CloseWorkspace();
return NextWorkspaceLine();
// Resumes after the pending-change warnings: build the local-version enumerator, then yield the
// next source line.
case 20:
OpenLocalVersions();
return NextLocalVersionLine();
// Tears down both the local-version enumerator and the workspace connection before advancing.
case 21:
CloseLocalVersions();
CloseWorkspace();
return NextWorkspaceLine();
// Resumes after a source line was yielded and continues with the same workspace's remaining local
// versions.
case 22:
local=null;
return NextLocalVersionLine();
// The end line has already been yielded; release the filtered sequence and finish.
case 23:
infoFilesInTfs=
null;
pc=
24;
current=
null;
return 0;
case 24:
current=
null;
return 0;
// `pc` 0: the first call yields the ini header and moves to `pc` 1.
default:
pc=
1;
current=
"SRCSRV: ini ------------------------------------------------";
return 1;
}
}

/// <summary>
/// Advances through `infoFiles` until it can yield a variable line. Entries with None log one
/// warning per file and produce no line. When the list runs out it moves on to the SRCSRVTRG line.
/// One line is produced per entry with a workspace, so a server shared by several entries is
/// defined more than once.
/// </summary>
private int NextServerVariableLine() {
while(@enum.MoveNext())
{
info=@enum.Current;
matchValue=Microsoft.FSharp.Core.Operators.Fst<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>(info);
// A null option is None.
if(matchValue!=null)
{
unionCase=matchValue;
wi=unionCase.Value;
pc=
14;
Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,string>> format=
Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,string>>>(
 new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,string>>,Microsoft.FSharp.Core.Unit,string,string,System.Tuple<string,string>>(
   "%s=%s"));
// Produces "name=uri", where the name comes from `serverName` and the value is the server URI
// text.
current=
format.Invoke(serverName.Invoke(wi)).Invoke(wi.ServerUri.ToString());
return 1;
}
// Files without a workspace cannot be indexed; each is reported and left out of the stream.
enum0=
Microsoft.FSharp.Core.Operators.Snd<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>(info).GetEnumerator();
pc=
13;
while(enum0.MoveNext())
{
file=enum0.Current;
@this.Log.LogWarning(
"File {0} not found in TFS.",new object[]{file});
file=null;
}
// Set to 12 before disposing, so Close does not dispose this enumerator a second time if Dispose
// fails.
pc=
12;
Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<System.Collections.Generic.IEnumerator<string>>(enum0);
enum0=
null;
matchValue=
null;
info=
null;
}
return FinishServerVariables();
}

/// <summary>
/// Ends the variables section: it releases the list enumerator and yields SRCSRVTRG. `pc` passes
/// through 24 so a failing Dispose leaves the machine finished instead of retrying.
/// </summary>
private int FinishServerVariables() {
pc=
24;
Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<System.Collections.Generic.IEnumerator<System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>>>(@enum);
@enum=
null;
pc=
15;
current=
"SRCSRVTRG=%TFS_extract_target%";
return 1;
}

/// <summary>
/// Yields the next source line, or the end line when no workspace remains.
/// </summary>
private int NextWorkspaceLine() {
if(!OpenNextWorkspace())
{
return FinishSourceFiles();
}
return NextLocalVersionLine();
}

/// <summary>
/// Moves to the next workspace that has files and prepares its local versions. Returns false when
/// there are no more workspaces. It logs every pending change on the workspace's files as a file
/// that will not be indexed.
/// </summary>
private bool OpenNextWorkspace() {
if(!enum1.MoveNext())
{
return false;
}
info0=enum1.Current;
wi0=Microsoft.FSharp.Core.Operators.Fst<TfsEngine.IWorkspaceInfo,System.Collections.Generic.IEnumerable<string>>(info0);
// A null `tfsEngine` option means None. FailWith then throws "TFS Engine not initialized", which
// ends the enumeration with that exception.
if(@this.tfsEngine!=null)
{
tpc=@this.tfsEngine.Value.TfsTeamProjectCollection(wi0.ServerUri);
}
else
{
// Reached only with no engine; FailWith always throws, so the assignment never completes.
tpc=Microsoft.FSharp.Core.Operators.FailWith<TfsEngine.ITfsTeamProjectCollection>(
"TFS Engine not initialized");
}
// From here the project collection is held, so Close must dispose `tpc`.
pc=
19;
vcs=tpc.GetVersionControlServer();
wsp=vcs.GetWorkspace(wi0);
// Pending changes are requested only for this workspace's files; the same sequence is later used
// to exclude those files.
penddingChanges=wsp.GetPendingChanges(Microsoft.FSharp.Core.Operators.Snd<TfsEngine.IWorkspaceInfo,System.Collections.Generic.IEnumerable<string>>(info0));
enum2=penddingChanges.GetEnumerator();
pc=
20;
while(enum2.MoveNext())
{
pend=enum2.Current;
@this.Log.LogWarning(
"File {0} is checked out and will not be indexed.",new object[]{pend.LocalItem});
pend=null;
}
OpenLocalVersions();
return true;
}

/// <summary>
/// Replaces the pending-change enumerator with an enumerator over the workspace's local versions
/// for its files, flattened into one sequence and filtered to items with no pending change. It
/// leaves `pc` at 21.
/// </summary>
private void OpenLocalVersions() {
pc=
19;
Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<System.Collections.Generic.IEnumerator<TfsEngine.PendingChange>>(enum2);
enum2=
null;
isPedding=
new PendingItemPredicate(penddingChanges);
// GetLocalVersions returns a sequence of sequences; collecting with the identity function flattens
// it.
locals=
Microsoft.FSharp.Collections.SeqModule.Where<TfsEngine.LocalVersion>(
new NotPendingFilter(isPedding),Microsoft.FSharp.Collections.SeqModule.Collect<System.Collections.Generic.IEnumerable<TfsEngine.LocalVersion>,System.Collections.Generic.IEnumerable<TfsEngine.LocalVersion>,TfsEngine.LocalVersion>(
new IdentityLocalVersions(),wsp.GetLocalVersions(Microsoft.FSharp.Core.Operators.Snd<TfsEngine.IWorkspaceInfo,System.Collections.Generic.IEnumerable<string>>(info0))));
enum3=
locals.GetEnumerator();
pc=
21;
}

/// <summary>
/// Yields one source line for the next local version, crossing into later workspaces when the
/// current one has none left. It ends the section once all workspaces are exhausted. The loop also
/// skips workspaces whose files have no remaining local versions.
/// </summary>
private int NextLocalVersionLine() {
while(!enum3.MoveNext())
{
CloseLocalVersions();
CloseWorkspace();
if(!OpenNextWorkspace())
{
return FinishSourceFiles();
}
}
local=enum3.Current;
// Recorded before the line is built, so the cell reads true once any source line has been started.
Microsoft.FSharp.Core.Operators.op_ColonEquals<bool>(indexed,
true);
pc=
22;
Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>>>> format=
Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>>>>>(
   new Microsoft.FSharp.Core.PrintfFormat<Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<int,string>>>>,Microsoft.FSharp.Core.Unit,string,string,System.Tuple<string,string,string,int>>(
     "%s*%s*%s*%d"));
// Builds "localItem*serverName*serverItem*version", which is var1 to var4 of the extract command.
// For a local item "C:\s\a.cs", a name "_X" and version 42, the line is "C:\s\a.cs*_X*<server item
// with firstCurrencyReg matches removed>*42".
current=
Microsoft.FSharp.Core.FSharpFunc<string,string>.InvokeFast<string,int,string>(
new CurriedFormatterFactory(format),local.Item,serverName.Invoke(wi0),firstCurrencyReg.Replace(wsp.GetServerItemForLocalItem(local.Item),""),local.Version);
return 1;
}

/// <summary>
/// Drops the local-version enumerator and every per-workspace reference. It leaves `pc` at 19,
/// because the project collection is still held.
/// </summary>
private void CloseLocalVersions() {
pc=
19;
Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<System.Collections.Generic.IEnumerator<TfsEngine.LocalVersion>>(enum3);
enum3=
null;
locals=
null;
isPedding=
null;
penddingChanges=
null;
wsp=
null;
vcs=
null;
}

/// <summary>
/// Disposes the project collection of the current workspace and clears its entry, returning to the
/// workspace loop at `pc` 18.
/// </summary>
private void CloseWorkspace() {
pc=
18;
Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<TfsEngine.ITfsTeamProjectCollection>(tpc);
tpc=
null;
wi0=
null;
info0=
null;
}

/// <summary>
/// Ends the source files section: it releases the workspace enumerator and yields the end marker.
/// Like FinishServerVariables, it passes through `pc` 24 before disposing.
/// </summary>
private int FinishSourceFiles() {
pc=
24;
Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<System.Collections.Generic.IEnumerator<System.Tuple<TfsEngine.IWorkspaceInfo,System.Collections.Generic.IEnumerable<string>>>>(enum1);
enum1=
null;
pc=
23;
current=
"SRCSRV: end ------------------------------------------------";
return 1;
}

/// <summary>
/// Called when enumeration stops early. It disposes whatever the current `pc` shows is open,
/// innermost first, stepping `pc` outward before each Dispose so that nothing is disposed twice.
/// The last exception is rethrown once `pc` reaches 24.
/// </summary>
public override void Close() {
System.Exception v=null;
while(pc!=24)
{
try{
// Inside the per-file warning loop: release the file enumerator, then fall through to release the
// list enumerator.
if(pc==13)
{
  pc=
  12;
  Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<System.Collections.Generic.IEnumerator<string>>(enum0);
}
if(pc==12||pc==14)
{
  pc=
  24;
  Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<System.Collections.Generic.IEnumerator<System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>>>(@enum);
}
// Local versions are being enumerated (21, 22), or pending changes are (20). Either enumerator is
// released before the project collection.
if(pc==21||pc==22)
{
  pc=
  19;
  Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<System.Collections.Generic.IEnumerator<TfsEngine.LocalVersion>>(enum3);
}
else if(pc==20)
{
  pc=
  19;
  Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<System.Collections.Generic.IEnumerator<TfsEngine.PendingChange>>(enum2);
}
// Releases the project collection, then falls through to the workspace enumerator.
if(pc==19)
{
  pc=
  18;
  Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<TfsEngine.ITfsTeamProjectCollection>(tpc);
}
if(pc==18)
{
  pc=
  24;
  Microsoft.FSharp.Core.LanguagePrimitives.IntrinsicFunctions.Dispose<System.Collections.Generic.IEnumerator<System.Tuple<TfsEngine.IWorkspaceInfo,System.Collections.Generic.IEnumerable<string>>>>(enum1);
}
pc=
24;
current=
null;
}
catch(System.Exception ex){
// Exceptions carrying a non-Exception object are unwrapped so the original error is rethrown.
v=ex is System.Runtime.CompilerServices.RuntimeWrappedException?(System.Exception)((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException:ex;
}
}
if(v!=null)
{
throw v;
}}

/// <summary>
/// True only in states where an enumerator or the project collection is held and Close has work to
/// do.
/// </summary>
public override bool CheckClose {
get {
switch(pc){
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
}}}

[System.Diagnostics.DebuggerNonUserCodeAttribute]
public override string LastGenerated {
get {
return current;
}}

/// <summary>
/// Returns a new instance sharing the captured inputs, including the same `indexed` cell, with all
/// iteration state reset to `pc` 0.
/// </summary>
[System.Diagnostics.DebuggerNonUserCodeAttribute]
public override System.Collections.Generic.IEnumerator<string> GetFreshEnumerator() {
TfsIndexerTasks.TfsIndex x=
@this;
Microsoft.FSharp.Collections.FSharpList<System.Tuple<Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo>,System.Collections.Generic.IEnumerable<string>>> y=
infoFiles;
Microsoft.FSharp.Core.FSharpFunc<TfsEngine.IWorkspaceInfo,string> z=
serverName;
Microsoft.FSharp.Core.FSharpRef<bool> aa=
indexed;
System.Text.RegularExpressions.Regex ab=
firstCurrencyReg;
Microsoft.FSharp.Core.FSharpOption<TfsEngine.IWorkspaceInfo> v=
null;
return
new SrcSrvStreamLines(x,y,z,aa,ab,null,null,null,null,null,v,null,null,null,null,null,null,null,null,null,null,null,null,null,null,null,0,null);
}}

/// <summary>
/// BoundStringFormatter and CurriedStringFormatter wrap a two-string curried formatter one argument
/// at a time, in the same way as the int-ending wrappers above.
/// </summary>
[System.Serializable]
internal class BoundStringFormatter: Microsoft.FSharp.Core.FSharpFunc<string,string> {
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Core.FSharpFunc<string,string> stringFormatFunc;

internal BoundStringFormatter(Microsoft.FSharp.Core.FSharpFunc<string,string> stringFormatFunc) {
this.stringFormatFunc=stringFormatFunc;
}

public override string Invoke(string arg) {
return stringFormatFunc.Invoke(arg);
}}

[System.Serializable]
internal class CurriedStringFormatter: Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,string>> {
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,string>> curriedStringFunc;

internal CurriedStringFormatter(Microsoft.FSharp.Core.FSharpFunc<string,Microsoft.FSharp.Core.FSharpFunc<string,string>> curriedStringFunc) {
this.curriedStringFunc=curriedStringFunc;
}

public override Microsoft.FSharp.Core.FSharpFunc<string,string> Invoke(string arg) {
Microsoft.FSharp.Core.FSharpFunc<string,string> stringFormatFunc=
curriedStringFunc.Invoke(arg);
return new BoundStringFormatter(stringFormatFunc);
}}

/// <summary>
/// Lazily yields each line the process writes to standard output. `pc` 1 means a line was yielded
/// and 2 means the stream has ended or the sequence was closed.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayoutAttribute(
System.Runtime.InteropServices.LayoutKind.Auto,CharSet=System.Runtime.InteropServices.CharSet.Auto)]
[System.Runtime.CompilerServices.SpecialName]
[Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Closure)]
internal sealed class ProcessOutputLines: Microsoft.FSharp.Core.CompilerServices.GeneratedSequenceBase<string> {
/// <summary>
/// The process must already be started with redirected standard output, since StandardOutput is
/// read directly.
/// </summary>
public System.Diagnostics.Process proc;
/// <summary>
/// Reference cell that holds the last line read. It is shared with every fresh enumerator.
/// </summary>
public Microsoft.FSharp.Core.FSharpRef<string> line;
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public int pc;
[System.Diagnostics.DebuggerBrowsableAttribute(
System.Diagnostics.DebuggerBrowsableState.Never)]
public string current;

public ProcessOutputLines(System.Diagnostics.Process proc,Microsoft.FSharp.Core.FSharpRef<string> line,int pc,string current) {
this.proc=proc;
this.line=line;
this.pc=pc;
this.current=current;
}

/// <summary>
/// Reads one line per call. A null from ReadLine means end of stream and finishes the sequence. An
/// empty line is yielded as an empty string.
/// </summary>
public override int GenerateNext(ref System.Collections.Generic.IEnumerable<string> next) {
if(pc==2)
{
current=
null;
return 0;
}
Microsoft.FSharp.Core.Operators.op_ColonEquals<string>(line,proc.StandardOutput.ReadLine());
if(Microsoft.FSharp.Core.Operators.op_Dereference<string>(line)==null)
{
pc=
2;
current=
null;
return 0;
}
pc=
1;
current=
Microsoft.FSharp.Core.Operators.op_Dereference<string>(line);
return 1;
}

/// <summary>
/// Only marks the sequence finished; the process and its stream are left open.
/// </summary>
public override void Close() {
pc=
2;
}

/// <summary>
/// There is nothing to release, so Close never needs to run for cleanup.
/// </summary>
public override bool CheckClose {
get {
return false;
}}

[System.Diagnostics.DebuggerNonUserCodeAttribute]
public override string LastGenerated {
get {
return current;
}}

/// <summary>
/// The new enumerator reads from the same process stream and shares the `line` cell. Lines already
/// consumed by one enumeration are not seen again by another.
/// </summary>
[System.Diagnostics.DebuggerNonUserCodeAttribute]
public override System.Collections.Generic.IEnumerator<string> GetFreshEnumerator() {
return new ProcessOutputLines(proc,line,0,null);
}}

  }}
