// Stand-in for System.Management and the WMI service behind it. WMI is a Windows service, and the
// System.Management package throws PlatformNotSupportedException off Windows, so this holds only
// the members that PerfUtility, its example and its tests call. It does WMI's typing of values:
// each property's value is kept as the CLR type of its CimType.
using System.Collections.Generic;
using System.Globalization;
namespace System.Management
{
    /// <summary>
    /// The CIM type of a WMI property, with WMI's numbers.
    /// </summary>
    public enum CimType
    {
        SInt16 = 2,
        SInt32 = 3,
        Real32 = 4,
        Real64 = 5,
        String = 8,
        Boolean = 11,
        SInt8 = 16,
        UInt8 = 17,
        UInt16 = 18,
        UInt32 = 19,
        SInt64 = 20,
        UInt64 = 21
    }
    /// <summary>
    /// A WMI object: a set of typed properties.
    /// </summary>
    public class ManagementObject
    {
        public PropertyDataCollection Properties { get; } = new PropertyDataCollection();
    }
    /// <summary>
    /// The properties of a WMI object, found by case-insensitive name.
    /// </summary>
    public class PropertyDataCollection
    {
        private readonly Dictionary<string, PropertyData> properties =
            new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// The named property. A name the object lacks throws KeyNotFoundException.
        /// </summary>
        public PropertyData this[string propertyName] => properties[propertyName];
        /// <summary>
        /// Adds a property, converting its value (a string too) to the CLR type of its CimType in
        /// the invariant culture. A null value stays null. A value that does not convert throws.
        /// </summary>
        public void Add(string propertyName, object propertyValue, CimType propertyType)
        {
            object value = propertyValue == null
                ? null
                : Convert.ChangeType(propertyValue, ClrType(propertyType), CultureInfo.InvariantCulture);
            properties.Add(propertyName, new PropertyData(propertyType, value));
        }
        private static Type ClrType(CimType type)
        {
            switch (type)
            {
                case CimType.SInt8: return typeof(sbyte);
                case CimType.UInt8: return typeof(byte);
                case CimType.SInt16: return typeof(short);
                case CimType.UInt16: return typeof(ushort);
                case CimType.SInt32: return typeof(int);
                case CimType.UInt32: return typeof(uint);
                case CimType.SInt64: return typeof(long);
                case CimType.UInt64: return typeof(ulong);
                case CimType.Real32: return typeof(float);
                case CimType.Real64: return typeof(double);
                case CimType.Boolean: return typeof(bool);
                case CimType.String: return typeof(string);
                default: throw new ArgumentOutOfRangeException(nameof(type));
            }
        }
    }
    /// <summary>
    /// One property of a WMI object: its CIM type and its typed value.
    /// </summary>
    public class PropertyData
    {
        internal PropertyData(CimType type, object value)
        {
            Type = type;
            Value = value;
        }
        public CimType Type { get; }
        public object Value { get; }
    }
}
