using System.Reflection;

[assembly: AssemblyTitle("Product")]
[assembly: AssemblyDescription("Shared user interface library of the Quanenia Software Windows Forms products")]
[assembly: AssemblyProduct("Shared")]
[assembly: AssemblyCompany("Quanenia Software")]
[assembly: AssemblyCopyright("Copyright (c) Quanenia Software. All rights reserved.")]
[assembly: AssemblyVersion("4.0.0.0")]
