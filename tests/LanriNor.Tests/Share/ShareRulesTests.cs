/*
 * Checks the share's rule helpers: matching rights against a user's stored rights, the tool
 * record's equality, hash and order, the history comparer reached by reflection, and the AES text
 * round trip. Each test builds its inputs in place; the held rights are one array shared by the
 * rights tests.
 */
using System.Security.Cryptography;
using LanriNor.Share;
using LanriNor.Share.Account;
using LanriNor.Share.Tool;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Xunit;

namespace LanriNor.Tests.Share;

public class ShareRulesTests
{
   /// <summary>
   /// The stored rights as a user holds them. The first is lower case on purpose, to show that
   /// matching ignores letter case.
   /// </summary>
   static readonly AppUserRights[] Held = { new(1, "pcs_duplos_r", ""), new(2, "Tools_W", "") };

   [Theory]
   [InlineData(SystemRight.PCS_Duplos_R, true)]    // stored name, other letter case
   [InlineData(SystemRight.AddTool, true)]         // name the server uses for the stored Tools_W
   [InlineData(SystemRight.PCS_Duplos_W, false)]
   public void Rights_match_by_stored_name(SystemRight right, bool held)
   {
      // hasAnyRight is true when any asked right's stored name matches a held right.
      Assert.Equal(held, RightsUtil.hasAnyRight(new[] { right }, Held));
   }

   [Fact]
   public void HasRights_needs_every_right_and_any_needs_one()
   {
      var both = ListModule.OfArray(new[] { SystemRight.ToolReadDuplos, SystemRight.UpdateTool });
      var oneMissing = ListModule.OfArray(new[] { SystemRight.ToolReadDuplos, SystemRight.UpdateToolAdmin });
      // hasRights needs every listed right to be held. UpdateToolAdmin is not held, so oneMissing
      // fails here and passes only the any-check.
      Assert.True(RightsUtil.hasRights(both, Held));
      Assert.False(RightsUtil.hasRights(oneMissing, Held));
      Assert.True(RightsUtil.hasAnyRight(oneMissing, Held));
      // storedName gives the name as stored, which can differ from the enum member's name.
      Assert.Equal("WW_PCS_duplo_transfer", RightsUtil.storedName(SystemRight.ToolWriteDuplosPartial));
   }

   /// <summary>
   /// Builds a tool record in which only the number, description and dmc vary, so each assert below
   /// turns on one of these.
   /// </summary>
   static ToolCuo Tool(int nr, string descript, float dmc) =>
      new(nr, null, null, FSharpOption<string>.Some(descript), null, null, null, null, false, false, 0.0, 0.0, null, null,
          FSharpOption<float>.Some(dmc), null, null, null, null, null, null, null, null, null, null, null, null, null,
          null, null, null, null, null, "g", "m");

   [Fact]
   public void Tool_equality_hash_and_order_go_through_the_comparers()
   {
      var a = Tool(1, "mill", 10f);
      var comparer = LanguagePrimitives.GenericEqualityComparer;
      Assert.Equal(a, Tool(1, "mill", 10f));
      // The structural Equals with F#'s generic equality comparer has to agree with plain Equals.
      Assert.True(((System.Collections.IStructuralEquatable)a).Equals(Tool(1, "mill", 10f), comparer));
      Assert.Equal(a.GetHashCode(), Tool(1, "mill", 10f).GetHashCode());
      Assert.NotEqual(a, Tool(1, "mill", 12f));
      Assert.False(((System.Collections.IStructuralEquatable)a).Equals(Tool(1, "mill", 12f), comparer));
      Assert.True(a.CompareTo(Tool(2, "drill", 10f)) < 0);   // number first
      Assert.True(a.CompareTo(Tool(1, "drill", 10f)) > 0);   // then the fields, descript before dmc
      // Same number and description, so dmc decides: 10 before 12 gives a negative result.
      Assert.True(a.CompareTo(Tool(1, "mill", 12f)) < 0);
   }

   [Fact]
   public void History_order_keeps_an_earlier_field_that_put_the_entry_first()
   {
      // CompareHistory is internal to the share; it takes the earlier field's result as n.
      var compare = typeof(RCHistory).Assembly.GetType("Comparers.CompareHelpers")
         .GetMethod("CompareHistory", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
      var a = new RCHistory(1, new System.DateTime(2024, 1, 1), FSharpOption<string>.Some("b"), 1, 2, FSharpOption<string>.Some("u"));
      var b = new RCHistory(1, new System.DateTime(2024, 1, 2), FSharpOption<string>.Some("a"), 1, 2, FSharpOption<string>.Some("u"));
      // The fourth argument is passed as null.
      int History(RCHistory x, RCHistory y, int n) => (int)compare.Invoke(null, new object[] { x, y, n, null });
      // A nonzero n is returned as it is: -1 stays -1 and 1 stays 1, whatever the entries hold.
      Assert.Equal(-1, History(a, b, -1));
      Assert.Equal(1, History(b, a, 1));
      // With n 0 the entries' own fields decide, and a sorts after b.
      Assert.True(History(a, b, 0) > 0);
   }

   [Fact]
   public void Aes_round_trip_and_wrong_password()
   {
      var cipher = AlwaysSecure.aesEncrypt("db-key", "secret password");
      Assert.NotEqual(cipher, AlwaysSecure.aesEncrypt("db-key", "secret password")); // fresh vector each time
      Assert.Equal("secret password", AlwaysSecure.aesDecrypt("db-key", cipher));
      string wrong = null;
      // A wrong key either throws CryptographicException, which leaves `wrong` null, or yields
      // other text; either way the plain text is not recovered.
      try { wrong = AlwaysSecure.aesDecrypt("other-key", cipher); } catch (CryptographicException) { }
      Assert.NotEqual("secret password", wrong);
   }
}
