// Assembly attributes of the SharePoint stand-in: the tests' server (tests/Harmony.Tests/Engine/FakeSharePointSite.cs)
// puts the Store's data back after a test that changed it.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Harmony.Tests")]
