// Stand-in for the maker's registration brick, which cannot be had here. It holds no licence: it
// only reads the rules file that the installer's licence key names.
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace RegBrickDotNetWrapper
{
    public class CBrickKernel32
    {
        /// <summary>
        /// The rules last loaded, one a line of the rules file; null until a rules file was read.
        /// </summary>
        internal static List<Rule> Rules;

        public CBrickKernel32(string name, string version)
        {
        }

        /// <summary>
        /// The installer's licence key of a product.
        /// </summary>
        internal static string LicenseKey(string name, string version)
        {
            return @"HKEY_LOCAL_MACHINE\SOFTWARE\JaldeMex\" + name + @"\" + version + @"\License";
        }

        /// <summary>
        /// Reads the rules file that the licence key's RulesManager value names: one rule a line,
        /// part number, variant, maximum trial count and demo (1 or 0), split by white space.
        /// </summary>
        public void LoadRulesLibrary(string name, string version)
        {
            Rules = null;
            try
            {
                var rules = new List<Rule>();
                foreach (var line in File.ReadAllLines((string)Registry.GetValue(LicenseKey(name, version), "RulesManager", null)))
                {
                    var fields = line.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
                    if (fields.Length == 4)
                    {
                        rules.Add(new Rule { PartNumber = fields[0], Variant = int.Parse(fields[1]), MaxTrial = int.Parse(fields[2]), Demo = fields[3] == "1" });
                    }
                }

                Rules = rules;
            }
            catch (System.SystemException)
            {
                // An unreadable or malformed rules file leaves the kernel uninitialized.
            }
        }

        public bool IsInitialized()
        {
            return Rules != null;
        }

        internal class Rule
        {
            internal string PartNumber;
            internal int Variant;
            internal int MaxTrial;
            internal bool Demo;
        }
    }
}
