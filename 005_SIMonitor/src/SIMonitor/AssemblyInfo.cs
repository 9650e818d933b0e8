using System.Runtime.CompilerServices;

// The tests drive the check classes the way the Worker does.
[assembly: InternalsVisibleTo("ServerInspector.Tests")]
