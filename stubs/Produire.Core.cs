// Stand-in for the script runtime's core library, a host program that no registry serves: only
// the members that MainClass calls. The stand-in libraries carry no key, so their full names end
// in PublicKeyToken=null while MainClass names them with the publisher's key token:
// GetResourceAssemblies therefore matches assembly names on name and version alone.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace Produire {
    public static class RuntimeHelper {
        public static void InitApp ()
        {
        }
    }

    public class ScriptEngine {
        static string notifierName;
        public string[] ApplicationArguments;

        public static void SetMessageNotifierName (string name)
        {
            notifierName = name;
        }

        public ScriptEngine ()
        {
            Activator.CreateInstance (Type.GetType (notifierName, true));
        }

        public void SetDreamer ()
        {
        }

        public void SetInvokeControl ()
        {
        }

        public void LoadAppResource (string name)
        {
        }

        /// <summary>Opens the first screen as the main window, titled by its script.</summary>
        public void Run (string[] source, TypeModel.PluginManager plugins)
        {
            Application.Run (new Form { Text = source [0].Trim () });
        }
    }
}

namespace Produire.TypeModel {
    public class PluginManager {
        class NameAndVersion : IEqualityComparer<string> {
            static string Key (string name)
            {
                var n = new AssemblyName (name);
                return n.Name + ", " + n.Version;
            }

            public bool Equals (string a, string b)
            {
                return Key (a) == Key (b);
            }

            public int GetHashCode (string name)
            {
                return Key (name).GetHashCode ();
            }
        }

        public static Dictionary<string, Assembly> GetResourceAssemblies (Dictionary<string, Assembly> list)
        {
            var found = new Dictionary<string, Assembly> (list, new NameAndVersion ());
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => {
                Assembly a;
                found.TryGetValue (e.Name, out a);
                return a;
            };
            return found;
        }

        public static void LoadBaseLibrary ()
        {
        }

        public void LoadAsStandard (Assembly library, string fileName)
        {
        }
    }
}

namespace Produire.Parser {
    public static class SourceUnit {
        /// <summary>Reads each file's text from the manifest resource prefix + "." + file.</summary>
        public static string[] Load (Assembly asm, string prefix, string[] files)
        {
            var texts = new string[files.Length];
            for (int i = 0; i < files.Length; i++) {
                var stream = asm.GetManifestResourceStream (prefix + "." + files [i]);
                if (stream == null)
                    throw new System.IO.FileNotFoundException ("Screen script not embedded: " + files [i], files [i]);
                using (var r = new System.IO.StreamReader (stream))
                    texts [i] = r.ReadToEnd ();
            }
            return texts;
        }
    }
}
