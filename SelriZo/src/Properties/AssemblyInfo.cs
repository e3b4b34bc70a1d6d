using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Application.ProductName, CompanyName and ProductVersion come from these attributes: the window
// title shows the product and release, and the sites folder is named after the company.
[assembly: AssemblyTitle("Site Manager")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyCompany("SelriZo")]
[assembly: AssemblyProduct("Site Manager")]
[assembly: AssemblyCopyright("")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.3")]
[assembly: AssemblyFileVersion("1.0.0.3")]

// The tests drive the session state, which is internal.
[assembly: InternalsVisibleTo("SiteManager.Tests")]
