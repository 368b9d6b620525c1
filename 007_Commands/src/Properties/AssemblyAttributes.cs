using System.Reflection;

[assembly: AssemblyTitle("Quanenia SyntaxEditor for Windows Forms")]
[assembly: AssemblyDescription("Syntax-highlighting code editor control for Windows Forms")]
[assembly: AssemblyProduct("SyntaxEditor")]
[assembly: AssemblyCompany("Quanenia Software")]
[assembly: AssemblyCopyright("Copyright (c) Quanenia Software. All rights reserved.")]
[assembly: AssemblyVersion("4.0.249.0")]
