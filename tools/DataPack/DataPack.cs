// Build tool, not part of the program: packs the program's data folders into FileContainer files.
using System;
using System.IO;
using System.Text;
using System.Runtime.Serialization.Formatters.Soap;
using Cyvofen.Core.FileContainer;

namespace Cyvofen.DataPack
{
    /// <summary>
    /// Every folder below the source root that holds a DataFiles.xml becomes one container file with the
    /// folder's relative path and name (for example Devices/Master/Master.ffc/ gives data/Devices/Master/Master.ffc),
    /// holding the folder's files under their plain names.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: DataPack <source folder> <target folder>");
                return 1;
            }
            foreach (string file in Pack(args[0], args[1]))
                Console.WriteLine("DataPack: " + file);
            return 0;
        }

        /// <summary>Packs all container folders below sourceRoot into targetRoot and returns the written files.</summary>
        public static string[] Pack(string sourceRoot, string targetRoot)
        {
            sourceRoot = Path.GetFullPath(sourceRoot);
            string[] indexFiles = Directory.GetFiles(sourceRoot, "DataFiles.xml", SearchOption.AllDirectories);
            string[] written = new string[indexFiles.Length];
            for (int i = 0; i < indexFiles.Length; i++)
            {
                string folder = Path.GetDirectoryName(indexFiles[i]);
                string target = Path.Combine(targetRoot, folder.Substring(sourceRoot.Length).TrimStart(Path.DirectorySeparatorChar, '/'));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                FileContainer container = new FileContainer();
                foreach (string file in Directory.GetFiles(folder))
                {
                    using (FileStream fs = File.OpenRead(file))
                    {
                        FileContainerItem item = new FileContainerItem(fs);
                        item.Name = Path.GetFileName(file);
                        container.Add(item);
                    }
                }
                MemoryStream soap = new MemoryStream();
                new SoapFormatter().Serialize(soap, container);
                byte[] bytes = soap.ToArray();
                // Mono's SoapFormatter cannot read back the typed date it writes for an ISerializable
                // member ("'Text' is an invalid XmlNodeType"), but reads it untyped. Other runtimes keep their output.
                if (Type.GetType("Mono.Runtime") != null)
                    bytes = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(bytes).Replace(" xsi:type=\"xsd:dateTime\"", ""));
                File.WriteAllBytes(target, bytes);
                written[i] = target;
            }
            return written;
        }
    }
}
