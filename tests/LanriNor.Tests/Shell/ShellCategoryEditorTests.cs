using System;
using System.Linq;
using Bunit;
using LanriNor.Tests.Client;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace LanriNor.Tests.Shell;

/// The dashboard categories page's editor (the edit switch above the tree), through the client's
/// root against the real server over SQLite: a new category, a new dashboard in it, both renamed
/// and deleted, each stored at the server.
public class ShellCategoryEditorTests : ClientAtLogin
{
   T Web<T>(Func<LanriNor.Data.Web.WTWebDbContext, T> read)
   {
      using var scope = Factory.Services.CreateScope();
      return read(scope.ServiceProvider.GetRequiredService<LanriNor.Data.Web.WTWebDbContext>());
   }

   static void Click(IRenderedComponent<LanriNor.Client.ClientRoot> cut, string text) =>
      cut.WaitForAssertion(() => cut.FindAll(".mud-main-content button").Last(b => b.TextContent.Contains(text) && !b.HasAttribute("disabled")).Click(), TimeSpan.FromSeconds(30));

   static void Name(IRenderedComponent<LanriNor.Client.ClientRoot> cut, string name) =>
      cut.WaitForAssertion(() => cut.Find(".mud-main-content .mud-grid input").Input(name), TimeSpan.FromSeconds(30));

   /// Chooses the item in the tree; its form shows its name.
   static void Choose(IRenderedComponent<LanriNor.Client.ClientRoot> cut, string name)
   {
      // a category's click is its group's (bunit does not pass the title button's click on)
      cut.WaitForAssertion(() => cut.FindAll(".mud-main-content nav.mud-nav-group, .mud-main-content .mud-nav-item .mud-nav-link")
         .First(a => a.GetAttribute("aria-label") == name || a.TextContent.Trim() == name).Click(), TimeSpan.FromSeconds(30));
      cut.WaitForAssertion(() => Assert.Equal(name, cut.Find(".mud-main-content .mud-grid input").GetAttribute("value")), TimeSpan.FromSeconds(30));
   }

   [Fact]
   public void A_category_and_a_dashboard_in_it_are_added_renamed_and_deleted()
   {
      var cut = SignedIn("/dashboard-category");
      cut.WaitForAssertion(() => Assert.Contains("Overview", cut.Markup), TimeSpan.FromSeconds(30));
      cut.Find(".mud-main-content button[title=edit]").Click();

      Click(cut, "Common.BtnAdd");
      Name(cut, "Stock");
      Click(cut, "Common.BtnSave");
      cut.WaitForAssertion(() => Assert.Equal(1, Web(db => db.DashboardCategories.Count(c => c.Name == "Stock"))), TimeSpan.FromSeconds(30));

      Choose(cut, "Stock");
      Click(cut, "Common.BtnAdd");
      Name(cut, "Tools");
      Click(cut, "Common.BtnSave");
      cut.WaitForAssertion(() => Assert.Equal("Stock", Web(db => db.Dashboards.Include(d => d.Categories).Single(d => d.Name == "Tools").Categories.Single().Name)), TimeSpan.FromSeconds(30));

      Choose(cut, "Tools");
      Name(cut, "Tools 2");
      Click(cut, "Common.BtnSave");
      // the tree, loaded again, shows the renamed dashboard (its item kept the old name)
      cut.WaitForAssertion(() => Assert.Contains(cut.FindAll(".mud-main-content .mud-nav-item"), a => a.TextContent.Trim() == "Tools 2"), TimeSpan.FromSeconds(30));
      Choose(cut, "Stock");
      Name(cut, "Stock 2");
      Click(cut, "Common.BtnSave");
      cut.WaitForAssertion(() => Assert.Equal("Tools 2", Web(db => db.Dashboards.Include(d => d.Categories).Single(d => d.Categories.Any(c => c.Name == "Stock 2")).Name)), TimeSpan.FromSeconds(30));

      Choose(cut, "Stock 2");
      Click(cut, "Common.BtnDelete");
      cut.WaitForAssertion(() => cut.FindAll(".mud-dialog button").Single(b => b.TextContent.Contains("Common.BtnYes")).Click(), TimeSpan.FromSeconds(30));
      cut.WaitForAssertion(() => Assert.False(Web(db => db.DashboardCategories.Any(c => c.Name == "Stock 2") || db.Dashboards.Any(d => d.Name == "Tools 2"))), TimeSpan.FromSeconds(30));
   }
}
