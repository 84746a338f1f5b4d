using System.Linq;
using LanriNor.Client.Logistics.SmartBooker;
using LanriNor.Client.Share;
using LanriNor.Share.Logistics;
using SmartUtils = LanriNor.Client.Logistics.SmartBooker.Utils;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Logistics;

/// <summary>The smart booker's booking choices: which cost centre a typed text picks, which targets a source allows, which rule is which action.</summary>
public class SmartBookerRulesTests
{
    static readonly CostCenter Lager = new(1, 1, "Lager", 7);
    static readonly CostCenter Lagerplatz = new(2, 1, "Lagerplatz", 7);
    static readonly CostCenter Maschine = new(3, 2, "Maschine", 7);
    static readonly CostCenter Fremd = new(4, 5, "Verbrauch", 8);

    static RoleActionAccountDetail Rule(int nr, int action, CostCenter from, CostCenter to) =>
        new(nr, new ActionTypeNrNavigation(action, "a" + action), 1, from, to, "r" + nr);

    [Theory]
    [InlineData("lager", true, "Lager")]        // exact caption wins although it also prefixes "Lagerplatz"
    [InlineData("masch", true, "Maschine")]     // a unique prefix resolves to the full caption
    [InlineData("lag", false, "lag")]           // an ambiguous prefix stays in editing
    [InlineData("xyz", false, "xyz")]
    public void Typed_cost_centre_text_picks_a_cost_centre_only_when_it_is_unambiguous(string typed, bool ready, string shown)
    {
        Step<string, CostCenter> step = SmartUtils.makeCostCenterStep(typed, new[] { Lager, Lagerplatz, Maschine });

        Assert.Equal(ready, step.IsReady);
        Assert.Equal(shown, step.Value1);
    }

    [Fact]
    public void Targets_follow_the_chosen_source_on_the_site_without_repeats()
    {
        var rules = ListModule.OfArray(new[]
        {
            Rule(1, 1, Lager, Maschine),
            Rule(2, 2, Lager, Maschine),
            Rule(3, 1, Lager, Lagerplatz),
            Rule(4, 1, Maschine, Lager),
            Rule(5, 1, Fremd, Fremd),
        });

        Assert.Equal(new[] { 3, 2 }, SmartUtils.getToCostCenters(rules, 7, Lager.Nr).Select(c => c.Nr).OrderByDescending(n => n));
        Assert.Equal(new[] { 1, 3 }, SmartUtils.getFromCostCenters(rules, 7).Select(c => c.Nr));
    }

    [Fact]
    public void Each_booking_kind_is_its_action_code_and_no_rule_is_no_kind()
    {
        var transfer = FSharpOption<RoleActionAccountDetail>.Some(Rule(1, 9, Lager, Lagerplatz));

        Assert.True(SmartUtils.isTransfer.Invoke(transfer));
        Assert.False(SmartUtils.isIssue.Invoke(transfer));
        Assert.False(SmartUtils.isTransfer.Invoke(null));
        Assert.True(SmartUtils.isMakePO.Invoke(FSharpOption<RoleActionAccountDetail>.Some(Rule(2, 3, Lager, Maschine))));
    }

    static readonly SiteCostCenterConfig Site = new(7, 50, 51, 10, 11, 20, 40, null, -1);

    static Article Scanned(int wearPart, int amount, int available) =>
        new(new PartArticle(9, null, null, "P9", null, 0, wearPart, true, null, FSharpList<LanriNor.Client.Logistics.SmartBooker.SitePart>.Empty), amount, available, 0, null, null, null, null);

    /// <summary>
    /// The bookings one scanned article becomes under an issue (stock to machine) or a return
    /// (machine to stock): ignored with its reason, or the postings "from>to:amount" in order.
    /// </summary>
    [Theory]
    [InlineData(true, 1, 2, 5, "1>3:2 3>50:2")]                                      // a consumable issued is used up: forwarded to spent
    [InlineData(false, 1, 1, 5, "Widgets.Logistics.IgnoredBecauseConsumable")]        // a consumable is not returned
    [InlineData(true, 0, 1, 5, "Widgets.Logistics.IgnoredBecauseUnTracked")]          // no booking type: not kept in stock
    [InlineData(true, 2, 5, 2, "40>1:3 1>3:5")]                                      // short stock is booked in first
    [InlineData(false, 2, 5, 2, "Widgets.Logistics.AmountInvalid2")]                  // a machine cannot give back more than it holds
    [InlineData(false, 2, 2, 5, "3>1:2")]
    [InlineData(true, 2, 0, 5, "Widgets.Logistics.isUnderThanZero")]
    public void A_scanned_article_is_booked_by_its_type_amount_and_direction(bool issue, int wearPart, int amount, int available, string expected)
    {
        var rule = issue ? Rule(1, 1, Lager, Maschine) : Rule(2, 2, Maschine, Lager);
        var config = new GeneralConfig(ListModule.OfArray(new[] { Site }), null, true, false, false, 60);

        var data = Hooks_Transact.BuildTransactData(FSharpOption<string>.Some("admin"), FSharpOption<string>.Some("r"), null, Fun.Blazor.I18n.I18n.Empty, config, Site, rule,
            ListModule.OfArray(new[] { Scanned(wearPart, amount, available) }), FSharpList<ToolListArticle>.Empty, FSharpList<int>.Empty);

        Assert.Equal(expected, string.Join(" ", data.Select(d => d is TransactData.ReadyForTransact r
            ? $"{r.Item.AccountNrFrom}>{r.Item.AccountNrTo}:{r.Item.Value}"
            : string.Join(",", ((TransactData.ShouldIgnore)d).ignoreReasons))));
    }
}
