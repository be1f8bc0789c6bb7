/*
 * Loads a rule set of module categories and per-master device rules from XML, checks it, and can
 * write it back as XML. ReadStream deserializes the data, then walks the category tree and gathers
 * every module ID into one list. That list is reused when each device rule's blacklist is checked,
 * so the category walk must run before the device-rule loop. Each violation raises
 * FE_ErrorException, built from the shared static ErrorConfig, with its own code and the offending
 * IDs as message arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using Cyvofen.Core.Errorhandling;
using System.IO;
using System.Reflection;

namespace Cyvofen.Fmsc.Rules
{
    public class RulesCollection : IRulesCollection
    {
        /// <summary>
        /// Returns a collection only when every check passes, and the first violation found stops
        /// the read with an exception.
        /// </summary>
        public static RulesCollection ReadStream(Stream stream)
        {
            RulesCollection rulesCollection = null;
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(RulesCollection));

            try
            {
                rulesCollection = (RulesCollection)xmlSerializer.Deserialize(stream);
            }
            catch (Exception e)
            {
                // Any deserialization failure is rethrown as code 6, which carries only the
                // original exception's message.
                throw new FE_ErrorException(new Error(_EC, 6, 1, new string[] { e.Message }));
            }
            
            // check rules:
            
            // 1 check for duplicate module support
            List<int> globalProcessed = new List<int>();
            // The delegate variable is declared as null first so the anonymous delegate can call
            // itself recursively through it.
            Action<ModuleCategory> traverse = null;
            traverse = delegate(ModuleCategory category)
            {
                foreach(int currModuleID in category.Modules)
                {
                    // Module IDs must be unique across the whole tree, not only within one
                    // category. For example, ID 7 listed in two sibling categories raises code 2
                    // with the argument "7".
                    if (globalProcessed.Contains(currModuleID))
                    {
                        throw new FE_ErrorException(new Error(_EC,  2, 1, new string[]{currModuleID.ToString()}));
                    }
                    globalProcessed.Add(currModuleID);
                }

                foreach(ModuleCategory currModCategory in category.SubCategorys)
                {
                    // The walk is depth-first, so a parent's modules are recorded before those of
                    // its subcategories.
                    traverse(currModCategory);
                }
            };

            foreach (ModuleCategory appCoreModCategory in rulesCollection.AppModuleCategories)
            {
                traverse(appCoreModCategory);
            }

            // 2 check for duplicate slave or mode usage
            List<int> processedMasterDeviceUIDs = new List<int>();

            // Rules are checked in document order, so a repeated master UID is reported at its
            // second occurrence.
            foreach (DeviceUsageRule deviceRule in rulesCollection.DeviceRules)
            {
                // 1 master can only be processed one time
                if (processedMasterDeviceUIDs.Exists(masterUID => masterUID == deviceRule.MasterDeviceUID))
                {
                    throw new FE_ErrorException(new Error(_EC,  5, 1, new string[] { deviceRule.MasterDeviceUID.ToString()}));
                }

                // 2 master can not have any allowed slaves twice
                List<int> processedAllowedSlaves = new List<int>();
                // Duplicates are checked per master only, so the same slave UID may appear under
                // different masters.
                foreach (int allowedDevice in deviceRule.AllowedSlaveDeviceUIDs)
                {
                    if (processedAllowedSlaves.Exists(slaveID => slaveID == allowedDevice))
                    {
                        throw new FE_ErrorException(new Error(_EC,  4, 1,
                            new string[] { deviceRule.MasterDeviceUID.ToString(), allowedDevice.ToString() }));
                    }

                    processedAllowedSlaves.Add(allowedDevice);
                }

                // 3 master can not have any blacklisted app modules twice and can only disallow modules which are defined in a category
                List<int> processedAppModulNrEntryInDeviceRule = new List<int>();
                foreach (int appModulNrEntryInDeviceRule in deviceRule.AppModulesBlacklist)
                {
                    if (processedAppModulNrEntryInDeviceRule.Exists(nr => nr == appModulNrEntryInDeviceRule))
                    {
                        throw new FE_ErrorException(new Error(_EC,  3, 1,
                            new string[] { deviceRule.MasterDeviceUID.ToString(), appModulNrEntryInDeviceRule.ToString() }));
                    }

                    // can only disallow modules which are defined in a category
                    if (!globalProcessed.Contains(appModulNrEntryInDeviceRule))
                    {
                        // A blacklisted module must appear somewhere in the category tree. Here
                        // the arguments put the module number before the master UID, which is the
                        // reverse of code 3.
                        throw new FE_ErrorException(new Error(_EC,  1, 1,
                            new string[] { appModulNrEntryInDeviceRule.ToString() , deviceRule.MasterDeviceUID.ToString()}));
                    }

                    processedAppModulNrEntryInDeviceRule.Add(appModulNrEntryInDeviceRule);
                }

                processedMasterDeviceUIDs.Add(deviceRule.MasterDeviceUID);
            }

            return rulesCollection;
        }

        public ModuleCategory[] AppModuleCategories { get; set; }

        public DeviceUsageRule[] DeviceRules { get; set; }

        public void SaveToStream(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(RulesCollection));
            // The writer wraps the caller's stream and encodes the XML as UTF-8.
            StreamWriter writer = new StreamWriter(stream, Encoding.UTF8);
            serializer.Serialize(writer, this);
        }

        /// <summary>
        /// errStream is declared before _EC because static fields are initialized in textual order,
        /// so the resource stream exists when ErrorConfig is constructed.
        /// </summary>
        [NonSerialized()]
        private static Stream errStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(@"Cyvofen.Fmsc.ErrTxt_CallaTia.xml");
        [NonSerialized()]
        private static ErrorConfig _EC = new ErrorConfig(errStream, "CallaTia", 0x000000DD);
    }
}
