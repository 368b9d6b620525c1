/*
 * Runs the example class named by the first argument and passes it the remaining arguments.
 */
using System;
using System.Reflection;

namespace Examples
{
	/// <summary>Runs the example named on the command line: Examples.exe &lt;name&gt; [arguments].</summary>
	class Program
	{
		static int Main(string[] args)
		{
			// A name without an assembly is looked up in this assembly, so "IsisXpress" finds
			// Examples.IsisXpress.
			Type example = args.Length > 0 ? Type.GetType("Examples." + args[0]) : null;
			if (example == null)
			{
				Console.Error.WriteLine("usage: Examples.exe <example> [arguments]");
				return 1;
			}
			string[] rest = new string[args.Length - 1];
			Array.Copy(args, 1, rest, 0, rest.Length);
			example.GetMethod("Run", BindingFlags.Public | BindingFlags.Static).Invoke(null, new object[] { rest });
			return 0;
		}
	}
}
