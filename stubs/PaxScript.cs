// Stand-in for the script engine paxScript.NET (PaxScript.Net.PaxScripter), which is not to be
// had: the members the script check calls. The modules' code is C#; Invoke compiles it with the
// framework's C# compiler (CodeDom) in memory and calls the named static method.
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using Microsoft.CSharp;

namespace PaxScript.Net
{
    public enum RunMode
    {
        Run
    }

    /// <summary>
    /// Holds script modules and runs a method of them.
    /// </summary>
    public class PaxScripter
    {
        private readonly Dictionary<string, StringBuilder> modules = new Dictionary<string, StringBuilder>();

        public bool DebugMode { get; set; }

        public void AddModule(string name)
        {
            modules[name] = new StringBuilder();
        }

        public void AddCodeFromFile(string module, string fileName)
        {
            modules[module].AppendLine(File.ReadAllText(fileName));
        }

        /// <summary>
        /// Compiles the modules and calls the method named "Class.Method" (the class by its name
        /// or full name) on target, or statically when target is null; returns its result.
        /// </summary>
        public object Invoke(RunMode mode, object target, string name, object[] parameters)
        {
            List<string> sources = new List<string>();
            foreach (StringBuilder code in modules.Values)
                sources.Add(code.ToString());
            CompilerParameters options = new CompilerParameters(new[] { "System.dll", "System.Core.dll", "System.Xml.dll", "System.Data.dll" });
            options.GenerateInMemory = true;
            options.IncludeDebugInformation = DebugMode;
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(options, sources.ToArray());
            if (results.Errors.HasErrors)
                throw new InvalidOperationException("The script does not compile: " + results.Errors[0]);

            int dot = name.LastIndexOf('.');
            string typeName = name.Substring(0, dot);
            foreach (Type type in results.CompiledAssembly.GetTypes())
            {
                if (type.Name == typeName || type.FullName == typeName)
                    return type.InvokeMember(name.Substring(dot + 1), BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.NonPublic |
                        BindingFlags.Static | BindingFlags.Instance, null, target, parameters);
            }
            throw new MissingMethodException(typeName, name.Substring(dot + 1));
        }
    }
}
