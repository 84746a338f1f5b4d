namespace LanriNor.Client.Components;

using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using FSharp.Data.Adaptive;
using Fun.Blazor;
using RenderFragments;

/// <summary>
/// Represents a user field definition with name and display label.
/// </summary>
[Serializable]
public sealed class UserFieldDefinition : IEquatable<UserFieldDefinition>, IStructuralEquatable, IComparable<UserFieldDefinition>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Fields are internal rather than readonly, so code in this assembly can change them after
    /// construction; doing so changes the hash of an instance already stored in a set or map key.
    /// </summary>
    internal string name;
    internal string label;

    /// <summary>The internal field name</summary>
    public string Name => name;

    /// <summary>The display label for the field</summary>
    public string Label => label;

    public UserFieldDefinition(string name, string label)
    {
        this.name = name;
        this.label = label;
    }

    public override string ToString()
    {
        // "%+A" prints the record in F# structural form, including field names, so the output
        // follows the F# formatter rather than a custom layout.
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UserFieldDefinition, string>>(
            new PrintfFormat<FSharpFunc<UserFieldDefinition, string>, Unit, string, string, UserFieldDefinition>("%+A")).Invoke(this);
    }

    public int CompareTo(UserFieldDefinition obj)
    {
        // A null argument sorts before every instance, matching F# record comparison.
        if (obj == null)
        {
            return 1;
        }
        // Ordinal comparison on name first, then label: ("a","z") sorts before ("b","a") because
        // the names already differ.
        int result = string.CompareOrdinal(name, obj.name);
        if (result != 0)
        {
            return result;
        }
        return string.CompareOrdinal(label, obj.label);
    }

    public int CompareTo(object obj)
    {
        // A non-null object of another type makes this cast throw InvalidCastException; null falls
        // through to the typed overload and returns 1.
        return CompareTo((UserFieldDefinition)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        // The supplied comparer is ignored; ordering is always ordinal, the same as the typed
        // overload.
        var other = (UserFieldDefinition)obj;
        return CompareTo(other);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        // Fields are mixed in reverse declaration order, label then name, each step adding the
        // golden-ratio constant plus the shifted running hash, so swapping name and label normally
        // yields a different hash. A null field contributes 0.
        hash = -1640531527 + ((label == null ? 0 : label.GetHashCode()) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + ((name == null ? 0 : name.GetHashCode()) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Uses string.Equals, which is ordinal and case-sensitive, so it agrees with the ordinal
    /// CompareTo; the comparer argument is unused.
    /// </summary>
    public bool Equals(UserFieldDefinition obj, IEqualityComparer comp)
    {
        return obj != null && string.Equals(name, obj.name) && string.Equals(label, obj.label);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is UserFieldDefinition other && Equals(other, comp);
    }

    public bool Equals(UserFieldDefinition obj)
    {
        return obj != null && string.Equals(name, obj.name) && string.Equals(label, obj.label);
    }

    public override bool Equals(object obj)
    {
        return obj is UserFieldDefinition other && Equals(other);
    }
}

/// <summary>
/// Represents a collection of user field definitions.
/// </summary>
[Serializable]
public sealed class UserFieldDefinitions : IEquatable<UserFieldDefinitions>, IStructuralEquatable, IComparable<UserFieldDefinitions>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Order matters: two lists holding the same definitions in a different order are neither equal
    /// nor compare as 0.
    /// </summary>
    internal FSharpList<UserFieldDefinition> definitions;

    /// <summary>List of field definitions</summary>
    public FSharpList<UserFieldDefinition> Definitions => definitions;

    public UserFieldDefinitions(FSharpList<UserFieldDefinition> definitions)
    {
        this.definitions = definitions;
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<UserFieldDefinitions, string>>(
            new PrintfFormat<FSharpFunc<UserFieldDefinitions, string>, Unit, string, string, UserFieldDefinitions>("%+A")).Invoke(this);
    }

    public int CompareTo(UserFieldDefinitions obj)
    {
        if (obj == null)
        {
            return 1;
        }
        // The list is compared element by element through each UserFieldDefinition's CompareTo, so
        // a shorter prefix list sorts first.
        return definitions.CompareTo((object)obj.definitions, LanguagePrimitives.GenericComparer);
    }

    public int CompareTo(object obj)
    {
        return CompareTo((UserFieldDefinitions)obj);
    }

    /// <summary>
    /// Unlike the non-generic CompareTo, a null here is checked after the cast and returns 1; the
    /// supplied comparer is passed down to the list.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var other = (UserFieldDefinitions)obj;
        if (other == null)
        {
            return 1;
        }
        return definitions.CompareTo((object)other.definitions, comp);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        // A single mixing step over the list hash keeps the same combining scheme as
        // UserFieldDefinition, so equal lists always give equal hashes.
        hash = -1640531527 + (definitions.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(UserFieldDefinitions obj, IEqualityComparer comp)
    {
        return obj != null && definitions.Equals((object)obj.definitions, comp);
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is UserFieldDefinitions other && Equals(other, comp);
    }

    public bool Equals(UserFieldDefinitions obj)
    {
        // F# equality on the list delegates to each element's Equals, keeping this consistent with
        // the comparer-based overload.
        return obj != null && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<FSharpList<UserFieldDefinition>>(definitions, obj.definitions);
    }

    public override bool Equals(object obj)
    {
        return obj is UserFieldDefinitions other && Equals(other);
    }
}

/// <summary>
/// Reusable components for managing user-defined fields.
/// Provides settings dialog and form components with adaptive data binding support.
/// </summary>
[Serializable]
public class UserFields
{
    /// <summary>
    /// Creates a settings dialog component for managing user field labels.
    /// </summary>
    /// <param name="userFieldsName">Unique identifier for the user fields configuration</param>
    /// <param name="fields">List of available field names</param>
    /// <returns>A NodeRenderFragment representing the settings dialog</returns>
    public static NodeRenderFragment SettingsBtn(string userFieldsName, IEnumerable<string> fields)
    {
        // The renderer is keyed only by userFieldsName, so two buttons that share a name edit the
        // same set of labels.
        return new NodeRenderFragment(new UserFieldFragments.UserFieldSettingsHandler(userFieldsName, fields).Invoke);
    }

    /// <summary>
    /// Creates a form component for editing user field values based on available field definitions.
    /// </summary>
    /// <param name="userFieldsName">Unique identifier for the user fields configuration</param>
    /// <param name="fields">List of field names to include in the form</param>
    /// <param name="values">Adaptive value containing the current field data and update callback</param>
    /// <param name="isEditable">Optional flag to control whether fields are editable</param>
    /// <returns>A NodeRenderFragment representing the form component</returns>
    public static NodeRenderFragment Form(
        string userFieldsName,
        IEnumerable<string> fields,
        IAdaptiveValue<Tuple<FSharpOption<FSharpMap<string, string>>, FSharpFunc<FSharpOption<FSharpMap<string, string>>, Unit>>> values,
        [OptionalArgument] FSharpOption<bool> isEditable = null)
    {
        // The key pairs the configuration name with the editable flag, so a read-only form and an
        // editable form over the same fields are kept apart; a null isEditable (None) is a
        // distinct key from Some(false).
        var componentKey = new Tuple<string, FSharpOption<bool>>(userFieldsName, isEditable);
        // The values tuple carries both the current map and the setter; None in the map means no
        // values are stored yet, and passing None to the setter clears them.
        return new NodeRenderFragment(new UserFieldFragments.UserFieldFormHandler(userFieldsName, fields, values, isEditable, componentKey).Invoke);
    }
}
