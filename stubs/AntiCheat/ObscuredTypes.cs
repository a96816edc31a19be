// Stand-in for CodeStage Anti-Cheat Toolkit's obscured types: plain holders that keep the value
// as it is (no encryption), with implicit conversions both ways. The value sits in a
// [SerializeField] field `value`, so JsonUtility writes an obscured field as {"value": ...} and
// reads it back. LitJson's JsonMapper needs an exporter and importer registered per type.
using System;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// GetDecrypted is missing on ObscuredInt and ObscuredDouble here, though the toolkit gives it
    /// to both as it does to ObscuredFloat below, so a call to it on them will not compile.
    /// </summary>
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>, IFormattable
    {
        [SerializeField] int value;
        ObscuredInt(int value) { this.value = value; }
        public static implicit operator ObscuredInt(int value) => new ObscuredInt(value);
        public static implicit operator int(ObscuredInt value) => value.value;
        public bool Equals(ObscuredInt obj) => value == obj.value;
        public override bool Equals(object obj) => obj is ObscuredInt o && Equals(o);
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString();
        public string ToString(string format, IFormatProvider provider) => value.ToString(format, provider);
    }

    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>, IFormattable
    {
        [SerializeField] float value;
        ObscuredFloat(float value) { this.value = value; }
        public float GetDecrypted() => value;
        public static implicit operator ObscuredFloat(float value) => new ObscuredFloat(value);
        public static implicit operator float(ObscuredFloat value) => value.value;
        public bool Equals(ObscuredFloat obj) => value.Equals(obj.value);
        public override bool Equals(object obj) => obj is ObscuredFloat o && Equals(o);
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString();
        public string ToString(string format, IFormatProvider provider) => value.ToString(format, provider);
    }

    [Serializable]
    public struct ObscuredDouble : IEquatable<ObscuredDouble>, IFormattable
    {
        [SerializeField] double value;
        ObscuredDouble(double value) { this.value = value; }
        public static implicit operator ObscuredDouble(double value) => new ObscuredDouble(value);
        public static implicit operator double(ObscuredDouble value) => value.value;
        public bool Equals(ObscuredDouble obj) => value.Equals(obj.value);
        public override bool Equals(object obj) => obj is ObscuredDouble o && Equals(o);
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString();
        public string ToString(string format, IFormatProvider provider) => value.ToString(format, provider);
    }

    /// <summary>
    /// The toolkit's ObscuredBool converts implicitly from and to bool, but this one has no
    /// conversions, so code can only compare, hash and print it.
    /// </summary>
    [Serializable]
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        [SerializeField] bool value;
        public bool Equals(ObscuredBool obj) => value == obj.value;
        public override bool Equals(object obj) => obj is ObscuredBool o && Equals(o);
        public override int GetHashCode() => value.GetHashCode();
        public override string ToString() => value.ToString();
    }

    // A class, as in the toolkit: null converts to a null string and back.
    [Serializable]
    public sealed class ObscuredString : IEquatable<ObscuredString>
    {
        [SerializeField] string value;
        ObscuredString() { }
        ObscuredString(string value) { this.value = value; }
        public static implicit operator ObscuredString(string value) => value == null ? null : new ObscuredString(value);
        public static implicit operator string(ObscuredString value) => value?.value;
        public static bool operator ==(ObscuredString a, ObscuredString b) =>
            ReferenceEquals(a, b) || (a is not null && b is not null && a.value == b.value);
        public static bool operator !=(ObscuredString a, ObscuredString b) => !(a == b);
        public bool Equals(ObscuredString obj) => obj is not null && value == obj.value;
        public override bool Equals(object obj) => obj is ObscuredString o && Equals(o);
        public override int GetHashCode() => value?.GetHashCode() ?? 0;
        public override string ToString() => value;
    }
}
