using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("DEMAT_REPORT")]
[assembly: AssemblyProduct("DEMAT_REPORT")]
[assembly: ComVisible(false)]
[assembly: Guid("5b7f3c1e-2d4a-4e8b-9f61-0a3c2e7d9b14")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
