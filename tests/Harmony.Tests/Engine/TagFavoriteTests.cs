using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using com.daltedor.sharepoint.sidebar.extensions;
using com.daltedor.sharepoint.sidebar.favorites;
using org.eclipse.swt.widgets;
using Xunit;

namespace Harmony.Tests.Engine
{
    // A favourite of a library filtered by a tag, in the sidebar window (StandaloneSidebar): the tag is a term of a large
    // term set, one the installation lists for suggestions (UseTermSuggestions), so the sidebar does not load the set but
    // asks the server for the favourite's terms by id (the client object model's GetTermsById). The administrator
    // provisions the favourite (HKLM Software\Daltedor\Prefs\FavoriteList\<name>: its location, title and tags; the
    // window merges the machine's settings under the user's and reads the list at each showing of its menu); the user
    // opens it from View > Favorites: the library lists the files tagged with the term the server gave, and no other.
    public class TagFavoriteTests
    {
        private const string TermSet = "c0ffee00-5a1e-4b6d-9e0f-7a8b9c0d1e2f", North = "d1e2f3a4-b5c6-4d7e-8f90-a1b2c3d4e5f6";

        // The administrator's list of large term sets (HKLM Software\Daltedor\Prefs\UseTermSuggestions), there from the
        // start: the program reads it once, when it first meets a custom term set. It names this test's set alone, so no
        // other library is read otherwise; it goes back as found when the process ends.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void ListTheLargeTermSet()
        {
            if (!AppDomain.CurrentDomain.IsDefaultAppDomain())
                return;
            var kept = new Programs.KeptKey(Registry.LocalMachine, Profile.PrefsPath + "\\UseTermSuggestions", "");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(Profile.PrefsPath + "\\UseTermSuggestions")) key.SetValue("", TermSet);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => kept.Dispose();
        }

        [Fact]
        public void AFavoriteFilteredByATagOfALargeTermSetListsTheTaggedFiles() => StandaloneSidebar.Run(() =>
        {
            FakeSharePointSite server = FakeSharePointSite.Instance;
            XElement found = server.Data();
            ProvisionedFavoriteList favorites = ExtensionsHelper.getConfigurationProvider().getFavoriteList();
            string name = Guid.NewGuid().ToString(), title = "Tagged North", list = Profile.PrefsPath + "\\FavoriteList";
            // (opening it writes what it resolved to the user's side of the same key; removing it rewrites the user's order)
            var provisioned = new Programs.KeptKey(Registry.LocalMachine, list, name);
            var resolved = new Programs.KeptKey(Registry.CurrentUser, list, name, "sortorder");
            string library = server.Disk("/Tagged");
            StandaloneSidebar.AtSite();
            Directory.CreateDirectory(library);
            File.WriteAllText(Path.Combine(library, "north.txt"), "north");
            File.WriteAllText(Path.Combine(library, "south.txt"), "south");
            try
            {
                // The library's managed metadata column (its hidden text column holds the terms), the term set with
                // its terms, and the files' items, north.txt tagged North (with the server's next ids).
                int next = (int)found.Attribute("next");
                var state = new XElement(found);
                state.Add(new XElement("library", new XAttribute("path", "a/Tagged"), new XAttribute("title", "Tagged"),
                        XElement.Parse("<Field Type='TaxonomyFieldType' ID='{8e4ac1f2-3b5d-4c6e-9f70-81a2b3c4d5e6}' Name='Area' StaticName='Area' DisplayName='Area' ShowField='Term1033' Required='FALSE' Mult='FALSE'>" +
                            "<Customization><ArrayOfProperty><Property><Name>SspId</Name><Value>4a5bd0a9-8329-4d61-a396-253cbd8bfe10</Value></Property>" +
                            "<Property><Name>TermSetId</Name><Value>" + TermSet + "</Value></Property><Property><Name>TextField</Name><Value>{9f5bd2a3-4c6e-4d7f-8a81-92b3c4d5e6f7}</Value></Property>" +
                            "<Property><Name>IsKeyword</Name><Value>false</Value></Property></ArrayOfProperty></Customization></Field>"),
                        XElement.Parse("<Field Type='Note' ID='{9f5bd2a3-4c6e-4d7f-8a81-92b3c4d5e6f7}' Name='AreaTaxHTField0' StaticName='AreaTaxHTField0' DisplayName='Area_0' Hidden='TRUE' Required='FALSE' />")),
                    new XElement("termset", new XAttribute("id", "{" + TermSet + "}"), new XAttribute("store", "{4a5bd0a9-8329-4d61-a396-253cbd8bfe10}"), new XAttribute("name", "Areas"),
                        new XAttribute("changed", "638700000000000000"),
                        new XElement("term", new XAttribute("id", "{" + North + "}"), new XAttribute("label", "North")),
                        new XElement("term", new XAttribute("id", "{e2f3a4b5-c6d7-4e8f-90a1-b2c3d4e5f6a7}"), new XAttribute("label", "South"))),
                    new[] { "north", "south" }.Select((name, i) => new XElement("item", new XAttribute("path", "a/Tagged/" + name + ".txt"), new XAttribute("id", next + i),
                        new XAttribute("uid", "{" + Guid.NewGuid() + "}"), new XAttribute("author", "corp\\ann"), new XAttribute("version", "1.0"),
                        i == 0 ? new XElement("field", new XAttribute("name", "AreaTaxHTField0"), "North|" + North) : null)));
                server.Restore(state);

                // The administrator's favourite of the library with the tag, given while the window is open.
                // (each field is the default value of its own key under the favourite's)
                Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + list + "\\" + name, "", server.Site + "/Tagged");
                Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + list + "\\" + name + @"\Title", "", title);
                Registry.SetValue(@"HKEY_LOCAL_MACHINE\" + list + "\\" + name + @"\LibraryTags", "", North);
                Menu menu = AddToFavorites.Menu(StandaloneSidebar.View, title);
                StandaloneSidebar.OnUi(() => StandaloneSidebar.Choose(menu, title));

                StandaloneSidebar.Until(() => StandaloneSidebar.Rows().Contains("north.txt"));
                Assert.Equal(new[] { "..", "north.txt" }, StandaloneSidebar.Rows());
            }
            finally
            {
                StandaloneSidebar.OnUi(() => { if (favorites.findByLocation(server.Site + "/Tagged") is IFavorite shown) favorites.removeFavorite(shown); });
                resolved.Dispose();
                provisioned.Dispose();
                Directory.Delete(library, true);
                server.Restore(found);
                StandaloneSidebar.AtSite();
            }
        });
    }
}
