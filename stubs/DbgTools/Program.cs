// Stand-in for srctool.exe and pdbstr.exe of the Windows debugging tools: one program, copied
// under both names, that tells which it is by the name it was started under.
//   srctool.exe -r <pdb>                          prints the source files that a portable PDB records, one a line
//   pdbstr.exe -w -p:<pdb> -s:<name> -i:<file>    stores the file's text as stream <name> of the PDB
//   pdbstr.exe -r -p:<pdb> -s:<name>              prints stream <name> of the PDB
// A portable PDB has no named streams, so stream <name> of x.pdb is kept beside it, in x.pdb.<name>.
using System;
using System.IO;
using System.Linq;
using System.Reflection.Metadata;

namespace DbgTools
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (Path.GetFileNameWithoutExtension(Environment.ProcessPath))
            {
                case "srctool":
                    using (var pdb = MetadataReaderProvider.FromPortablePdbStream(File.OpenRead(args[1])))
                    {
                        var reader = pdb.GetMetadataReader();
                        foreach (var document in reader.Documents)
                            Console.WriteLine(reader.GetString(reader.GetDocument(document).Name));
                    }
                    return 0;
                case "pdbstr":
                    string stream = Option(args, "-p:") + "." + Option(args, "-s:");
                    if (args.Contains("-w"))
                        File.Copy(Option(args, "-i:"), stream, true);
                    else
                        Console.Write(File.ReadAllText(stream));
                    return 0;
                default:
                    Console.Error.WriteLine("Run as srctool.exe or pdbstr.exe.");
                    return 1;
            }
        }

        private static string Option(string[] args, string prefix)
        {
            return args.First(a => a.StartsWith(prefix)).Substring(prefix.Length);
        }
    }
}
