using System.Runtime.CompilerServices;

// The engine, the console and the tests use the check, action and notification classes.
[assembly: InternalsVisibleTo("SIMonitor")]
[assembly: InternalsVisibleTo("ServerInspector")]
[assembly: InternalsVisibleTo("ServerInspector.Tests")]
