// Stand-in for the script runtime's libraries, which no registry serves: it gives each stand-in
// library its version (0.1.0.0 where built with -define:V01, else 1.0.0.0). The eight libraries
// other than Produire.Core and Produire.WinControl hold nothing else.
#if V01
[assembly: System.Reflection.AssemblyVersion ("0.1.0.0")]
#else
[assembly: System.Reflection.AssemblyVersion ("1.0.0.0")]
#endif
