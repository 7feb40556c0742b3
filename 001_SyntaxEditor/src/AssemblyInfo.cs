using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersion("3.1.225.0")]
