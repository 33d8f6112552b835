using System.Collections.Generic;
using Daltedor.Harmony;
using Daltedor.Harmony.AddIn;
using Xunit;

namespace Harmony.Tests.AddIn
{
    /// <summary>
    /// A12 link validation: a window's validators (each module registers its own) all have to
    /// accept a link; with none registered no link is valid.
    /// </summary>
    public class LinkValidationTests
    {
        private class Validator : ILinkValidator
        {
            private readonly string _site;
            public readonly List<string> Asked = new List<string>();
            public Validator(string site) { _site = site; }
            public bool LinkValid(string link) { Asked.Add(link); return link.Contains(_site); }
        }

        [Fact]
        public void EveryValidatorMustAccept_NoneMeansInvalid_EachIsAskedOnce()
        {
            var manager = new LinkValidatorManager();
            Assert.False(manager.IsLinkValid("https://contoso.example/sites/team/a.docx"));

            var team = new Validator("/sites/team");
            var contoso = new Validator("contoso.example");
            manager.AddValidator(team);
            manager.AddValidator(team);
            manager.AddValidator(null);
            manager.AddValidator(contoso);

            Assert.True(manager.IsLinkValid("https://contoso.example/sites/team/a.docx"));
            Assert.Single(team.Asked);
            Assert.False(manager.IsLinkValid("https://contoso.example/sites/other/a.docx"));
            Assert.Single(contoso.Asked); // the first refusal ends the check

            Assert.True(manager.RemoveValidator(team));
            Assert.True(manager.IsLinkValid("https://contoso.example/sites/other/a.docx"));
        }
    }
}
