/*
 * Reads one named property from a WMI ManagementObject and converts it to an unsigned 32-bit,
 * unsigned 64-bit or signed 64-bit integer. It reports success through the return value instead of
 * throwing. All three methods share one pattern: look up the property, read its CIM type and boxed
 * value, unbox by that type, then convert with Convert, which checks ranges. Each failure (missing
 * property, null value, unsupported type or out-of-range number) ends as false with the out value
 * left at zero.
 */
using System;
using System.Management;
namespace ValteMex.FreeTool.ExchangeMon.ExchangeStats
{
    internal class PerfUtility
    {
        /// <summary>
        /// Accepts only integer CIM types of 32 bits or fewer. 64-bit and floating-point properties
        /// fall to the default branch and return false even when the number would fit.
        /// </summary>
        public static bool getUInt32(ManagementObject m, string propertyName, out uint propertyValue)
        {
            // Set before the try so the out value is zero on every false return. A true result
            // with zero means the property really held zero, so callers must test the bool rather
            // than the value.
            propertyValue = 0u;
            bool result;
            try
            {
                // An unknown property name makes this indexer throw, which the catch turns into
                // false.
                PropertyData propertyData = m.Properties[propertyName];
                CimType type = propertyData.Type;
                object value = propertyData.Value;
                // A null Value means the property exists but holds no data for this instance; it
                // is reported as false, not as zero.
                if (value == null)
                {
                    result = false;
                }
                else
                {
                    switch (type)
                    {
                        case CimType.SInt8:
                            // The unbox must match the boxed type exactly, so a value whose
                            // runtime type differs from its reported CimType throws
                            // InvalidCastException. Convert also rejects negatives: an SInt8 of -1
                            // throws OverflowException, the assignment never runs, and the method
                            // returns false with the value still 0.
                            propertyValue = Convert.ToUInt32((sbyte)value);
                            result = true;
                            break;
                        case CimType.UInt8:
                            propertyValue = Convert.ToUInt32((byte)value);
                            result = true;
                            break;
                        case CimType.SInt16:
                            propertyValue = Convert.ToUInt32((short)value);
                            result = true;
                            break;
                        case CimType.UInt16:
                            propertyValue = Convert.ToUInt32((ushort)value);
                            result = true;
                            break;
                        case CimType.SInt32:
                            propertyValue = Convert.ToUInt32((int)value);
                            result = true;
                            break;
                        case CimType.UInt32:
                            propertyValue = Convert.ToUInt32((uint)value);
                            result = true;
                            break;
                        // Booleans, strings, dates, references, objects and 64-bit or real types
                        // are not converted here.
                        default:
                            result = false;
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // Every exception is swallowed, including lookup, cast and overflow errors, so a
                // false result does not say which of these happened.
                return false;
            }
            return result;
        }
        /// <summary>
        /// Same lookup and failure rules as getUInt32, extended to 64-bit integers and to
        /// floating-point values, which are rounded first.
        /// </summary>
        public static bool getUInt64(ManagementObject m, string propertyName, out ulong propertyValue)
        {
            propertyValue = 0UL;
            bool result;
            try
            {
                PropertyData propertyData = m.Properties[propertyName];
                CimType type = propertyData.Type;
                object value = propertyData.Value;
                if (value == null)
                {
                    result = false;
                }
                else
                {
                    switch (type)
                    {
                        case CimType.SInt8:
                            propertyValue = Convert.ToUInt64((sbyte)value);
                            result = true;
                            break;
                        case CimType.UInt8:
                            propertyValue = Convert.ToUInt64((byte)value);
                            result = true;
                            break;
                        case CimType.SInt16:
                            propertyValue = Convert.ToUInt64((short)value);
                            result = true;
                            break;
                        case CimType.UInt16:
                            propertyValue = Convert.ToUInt64((ushort)value);
                            result = true;
                            break;
                        case CimType.SInt32:
                            propertyValue = Convert.ToUInt64((int)value);
                            result = true;
                            break;
                        case CimType.UInt32:
                            propertyValue = Convert.ToUInt64((uint)value);
                            result = true;
                            break;
                        case CimType.SInt64:
                            propertyValue = Convert.ToUInt64((long)value);
                            result = true;
                            break;
                        case CimType.UInt64:
                            propertyValue = Convert.ToUInt64((ulong)value);
                            result = true;
                            break;
                        case CimType.Real32:
                            // Math.Round uses round-half-to-even, so 2.5 becomes 2 and 3.5 becomes
                            // 4. A negative result such as -1.0 makes Convert.ToUInt64 throw,
                            // giving false, while -0.4 rounds to zero and succeeds.
                            propertyValue = Convert.ToUInt64(Math.Round((float)value));
                            result = true;
                            break;
                        case CimType.Real64:
                            propertyValue = Convert.ToUInt64(Math.Round((double)value));
                            result = true;
                            break;
                        default:
                            result = false;
                            break;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }
            return result;
        }
        /// <summary>
        /// Same pattern for a signed 64-bit target, so negative values are kept rather than
        /// rejected.
        /// </summary>
        public static bool getInt64(ManagementObject m, string propertyName, out long propertyValue)
        {
            propertyValue = 0L;
            bool result;
            try
            {
                PropertyData propertyData = m.Properties[propertyName];
                CimType type = propertyData.Type;
                object value = propertyData.Value;
                if (value == null)
                {
                    result = false;
                }
                else
                {
                    switch (type)
                    {
                        case CimType.SInt8:
                            propertyValue = Convert.ToInt64((sbyte)value);
                            result = true;
                            break;
                        case CimType.UInt8:
                            propertyValue = Convert.ToInt64((byte)value);
                            result = true;
                            break;
                        case CimType.SInt16:
                            propertyValue = Convert.ToInt64((short)value);
                            result = true;
                            break;
                        case CimType.UInt16:
                            propertyValue = Convert.ToInt64((ushort)value);
                            result = true;
                            break;
                        case CimType.SInt32:
                            propertyValue = Convert.ToInt64((int)value);
                            result = true;
                            break;
                        case CimType.UInt32:
                            propertyValue = Convert.ToInt64((uint)value);
                            result = true;
                            break;
                        case CimType.SInt64:
                            propertyValue = Convert.ToInt64((long)value);
                            result = true;
                            break;
                        case CimType.UInt64:
                            // A UInt64 above long.MaxValue, such as 9223372036854775808, overflows
                            // here and the method returns false.
                            propertyValue = Convert.ToInt64((ulong)value);
                            result = true;
                            break;
                        case CimType.Real32:
                            propertyValue = Convert.ToInt64(Math.Round((float)value));
                            result = true;
                            break;
                        case CimType.Real64:
                            // Rounds half-to-even before converting; a double outside the long
                            // range makes Convert throw, giving false.
                            propertyValue = Convert.ToInt64(Math.Round((double)value));
                            result = true;
                            break;
                        default:
                            result = false;
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // As in the other two methods, any exception becomes false with the value left at
                // zero.
                return false;
            }
            return result;
        }
    }
}
