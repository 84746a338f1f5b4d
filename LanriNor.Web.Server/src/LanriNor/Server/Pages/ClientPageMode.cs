/*
 * Models a page's client mode as one of two cases: WASM carrying a docs flag, or SERVER, shared as
 * one cached instance. Equality, hashing and ordering compare Tag first and then, for two WASM
 * values, the docs flag, so separate WASM objects with the same flag are interchangeable.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LanriNor.Server.Pages;

[Serializable]
public abstract class ClientPageMode :
    IEquatable<ClientPageMode>, IStructuralEquatable, IComparable<ClientPageMode>, IComparable, IStructuralComparable {
    internal static readonly ClientPageMode _unique_SERVER = new _SERVER();

    /// <summary>
    /// An internal constructor keeps subclasses inside this assembly.
    /// </summary>
    internal ClientPageMode() {
    }

    public static ClientPageMode NewWASM(bool _isDocs) {
        return new WASM(_isDocs);
    }

    public bool IsWASM => this is WASM;

    public static ClientPageMode SERVER => _unique_SERVER;

    public bool IsSERVER => this is _SERVER;

    /// <summary>
    /// WASM maps to 0 and SERVER to 1, so in CompareTo WASM sorts before SERVER.
    /// </summary>
    public int Tag => this is _SERVER ? 1 : 0;

    public override string ToString() {
        return this is WASM wasm ? "WASM " + (wasm._isDocs ? "true" : "false") : "SERVER";
    }

    public int CompareTo(ClientPageMode obj) {
        if (obj == null) return 1;
        int thisTag = Tag;
        int objTag = obj.Tag;
        // With tags 0 and 1 the difference is -1 or 1; for example, WASM against SERVER gives 0 -
        // 1 = -1.
        if (thisTag != objTag) return thisTag - objTag;
        if (this is WASM self && obj is WASM other) {
            // Both are WASM, so false sorts first: WASM true against WASM false gives 1 - 0 = 1.
            return (self._isDocs ? 1 : 0) - (other._isDocs ? 1 : 0);
        }
        return 0;
    }

    public int CompareTo(object obj) {
        return CompareTo((ClientPageMode)obj);
    }

    public int CompareTo(object obj, IComparer comp) {
        return CompareTo((ClientPageMode)obj);
    }

    /// <summary>
    /// The comparer is ignored; WASM hashes to the constant plus 0 or 1 for its flag, and SERVER to
    /// its Tag of 1.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        if (this is WASM wasm) {
            return -1640531527 + (wasm._isDocs ? 1 : 0);
        }
        return Tag;
    }

    public sealed override int GetHashCode() {
        return GetHashCode(EqualityComparer<object>.Default);
    }

    public bool Equals(ClientPageMode obj) {
        if (obj == null) return false;
        if (Tag != obj.Tag) return false;
        if (this is WASM self && obj is WASM other) {
            return self._isDocs == other._isDocs;
        }
        return true;
    }

    public bool Equals(object obj, IEqualityComparer comp) {
        return obj is ClientPageMode mode && Equals(mode);
    }

    public sealed override bool Equals(object obj) {
        return obj is ClientPageMode mode && Equals(mode);
    }

    [Serializable]
    public class WASM : ClientPageMode {
        internal readonly bool _isDocs;

        internal WASM(bool _isDocs) {
            this._isDocs = _isDocs;
        }

        public bool isDocs => _isDocs;
    }

    [Serializable]
    internal class _SERVER : ClientPageMode {
        internal _SERVER() {
        }
    }
}
