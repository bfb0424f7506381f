/*
 * An MSBuild task that writes a source-server stream into each PDB listed in PdbFiles. Execute
 * picks a TFS engine assembly, creates its engine, and then calls WriteSrcsrv for each
 * semicolon-separated PDB path. WriteSrcsrv gets the stream lines from MakeSrcsrv, which reads the
 * PDB's source file list through IndexHelpers, groups the files by local workspace with the
 * engine, and builds the lines from those groups. The engine field is state shared between the two
 * steps, so Execute must assign it before MakeSrcsrv runs.
 */
using System;
using System.Collections.Generic;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using TfsEngine;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace TfsIndexerTasks
{
    [global::System.Serializable()]
    public partial class TfsIndex : global::Microsoft.Build.Utilities.Task
    {
       
        /// <summary>
        /// Stays null until Execute assigns it, and MakeSrcsrv throws while it is null.
        /// </summary>
        internal FSharpOption<TfsEngine.ITfsEngine> tfsEngine;
        internal string tfsEngineName;

        /// <summary>
        /// When this is blank, PdbstrPath and SrctoolPath fall back to a dbgtools folder resolved
        /// by relativePath.
        /// </summary>
        internal string dbgToolsPath;
        
        public string TfsEngine
        {
            get
            {
                return tfsEngineName;
            }
            set
            {
                tfsEngineName = value;
            }
        }
        
        public string DbgToolsPath
        {
            get
            {
                return dbgToolsPath;
            }
            set
            {
                dbgToolsPath = value;
            }
        }
        
        internal string PdbstrPath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.DbgToolsPath))
                    return this.relativePath("dbgtools\\pdbstr.exe");
                return Path.Combine(this.DbgToolsPath, "pdbstr.exe");
            }

        }

        internal string SrctoolPath
        {
            get
            {
                if (string.IsNullOrWhiteSpace(this.DbgToolsPath))
                    return this.relativePath("dbgtools\\srctool.exe");
                return Path.Combine(this.DbgToolsPath, "srctool.exe");
            }

        }

        /// <summary>
        /// Returns the stream lines and whether any command was produced. hasCommands is a ref cell
        /// that is passed into the sequence. C# evaluates the tuple arguments left to right, so
        /// ListModule.OfSeq enumerates the sequence fully before hasCommands.contents is read.
        /// </summary>
        internal Tuple<FSharpList<string>, bool> MakeSrcsrv(string pdb)
        {
            FSharpList<Tuple<FSharpOption<IWorkspaceInfo>, FSharpList<string>>> infos;
            var _tfsEngine = this.tfsEngine;
            if (_tfsEngine == null)
                throw new Exception("TFS engine not initialized.");
            var tfsEngine = _tfsEngine.Value;
            infos = tfsEngine.GroupByLocalWorkspaceInfo(ListModule.OfSeq(global::SourceIndexing.IndexHelpers.GetPdbSourceLines(this, pdb)));
            FSharpRef<bool> hasCommands = new FSharpRef<bool>(false);
            Regex r = new Regex("^\\$");
            FSharpOption<IWorkspaceInfo> noWorkspace = null;
            return new Tuple<FSharpList<string>, bool>(ListModule.OfSeq(new global::SourceIndexing.IndexHelpers.SrcSrvStreamSequence(this, infos, hasCommands, r, null, null, null, null, noWorkspace, null, null, null, null, null, null, null, null, null, null, null, null, null, null, 0, null)), hasCommands.contents);
        }



        /// <summary>
        /// Returns false and leaves the PDB untouched when the stream has no commands. Otherwise
        /// the lines go to a GUID-named .txt file in the directory named by the TEMP variable, and
        /// pdbstr writes that file into the PDB.
        /// </summary>
        internal bool WriteSrcsrv(string pdb)
        {
            FSharpList<string> srcsrv;
            bool notempty;
            var temp = Environment.GetEnvironmentVariable("TEMP");
            string srcFile;
            var guid = Guid.NewGuid();
            srcFile = Path.Combine(temp, guid.ToString() + ".txt");
            var tmp = this.MakeSrcsrv(pdb);
            srcsrv = tmp.Item1;
            notempty = tmp.Item2;
            if (notempty)
            {
                File.AppendAllLines(srcFile, srcsrv);
                try
                {
                    // This is a curried F# format: pdb fills the first %s and srcFile the second,
                    // giving for example -w "-p:a.pdb" -s:srcsrv "-i:<temp>\<guid>.txt".
                    var arguments = PrintfModule.PrintFormatToStringThen<FSharpFunc<string, FSharpFunc<string, string>>>(new PrintfFormat<FSharpFunc<string, FSharpFunc<string, string>>, Unit, string, string>("-w \"-p:%s\" -s:srcsrv \"-i:%s\"")).Invoke(pdb).Invoke(srcFile);
                    this.execute(this.PdbstrPath, arguments);
                }
                finally
                {
                    // The finally block removes the temp file even when pdbstr throws.
                    File.Delete(srcFile);
                }
                return true;
            }
            return false;
        }

        [RequiredAttribute()]
        
        public string PdbFiles
        {
            get
            {
                return pdbFiles;
            }
            set
            {
                pdbFiles = value;
            }
        }
        
        internal string pdbFiles;
        
        public override bool Execute()
        {
            Version v = this.BuildEngine4.GetType().Assembly.GetName().Version;
            string engineVersion;
            string version = this.TfsEngine;
            // A TfsEngine value of exactly 2010, 2012 or 2013 selects that assembly. Any other
            // value, including null, falls back on the MSBuild engine version: 12.0 or later gives
            // TfsEngine2013, and anything earlier gives TfsEngine2012.
            if (string.Equals(version, "2010"))
                engineVersion = "TfsEngine2010";
            else if (string.Equals(version, "2012"))
                engineVersion = "TfsEngine2012";
            else if (string.Equals(version, "2013"))
                engineVersion = "TfsEngine2013";
            else
            {
                if (v >= new Version(12, 0, 0, 0))
                    engineVersion = "TfsEngine2013";
                else
                    engineVersion = "TfsEngine2012";
            }
            // Creates TfsEngineImpl.Engine by name from the chosen assembly; the cast throws if
            // that type does not implement ITfsEngine.
            this.tfsEngine = FSharpOption<ITfsEngine>.Some((ITfsEngine)Activator.CreateInstance(engineVersion, "TfsEngineImpl.Engine").Unwrap());

            // Split keeps empty entries, so "a.pdb;" also yields an empty path, which is still
            // passed to WriteSrcsrv.
            var files = this.PdbFiles.Split(';');

            for (int i=0;i<files.Length;i++)
            {

                string p = files[i];
                this.Log.LogMessage("Indexing file {0}...", new object[] { p });
                if (this.WriteSrcsrv(p))
                {
                    this.Log.LogMessage("{0} indexed.", new object[] { p });
                }
                else
                {
                    this.Log.LogWarning("{0} not indexed.", new object[] { p });
                }
            }
            // Files that were not indexed only raise warnings, so the task reports success either
            // way.
            return true;
        }

        /// <summary>
        /// Starts the process right away with stdout redirected and no window, then wraps it in a
        /// ProcessLineSequence along with the line ref cell.
        /// </summary>
        internal IEnumerable<string> executeRead(string fileName, string arguments)
        {
            ProcessStartInfo startinfo = new ProcessStartInfo(fileName, arguments);
            startinfo.UseShellExecute = false;
            startinfo.CreateNoWindow = true;
            startinfo.RedirectStandardOutput = true;
            Process process = Process.Start(startinfo);
            FSharpRef<string> line = new FSharpRef<string>(null);
            return new global::SourceIndexing.IndexHelpers.ProcessLineSequence(process, line, 0, null);
        }

    }
}
