/*
 * Checks the three PerfUtility readers against one-property WMI objects built by With, whose Add
 * first converts each value to the CLR type of its CimType. The tests fix which CIM types each
 * reader accepts, that a null object, null value or missing name gives false, and how negative,
 * oversized, fractional and NaN values come out. Where a failed read's out value is checked, it is
 * zero.
 */
using System.Management;
using Xunit;
namespace ValteMex.FreeTool.ExchangeMon.ExchangeStats
{
    public class PerfUtilityTests
    {
        /// <summary>
        /// A WMI object with one property, named "P".
        /// </summary>
        private static ManagementObject With(object value, CimType type)
        {
            ManagementObject m = new ManagementObject();
            m.Properties.Add("P", value, type);
            return m;
        }
        [Fact]
        public void getUInt32ReadsAWholeNumber()
        {
            // Add has already turned "42" into a ushort, and the lowercase "p" still finds "P"
            // because property names match case-insensitively.
            Assert.True(PerfUtility.getUInt32(With("42", CimType.UInt16), "p", out uint value));
            Assert.Equal(42u, value);
        }
        [Fact]
        public void getUInt64ReadsAWholeNumber()
        {
            Assert.True(PerfUtility.getUInt64(With(ulong.MaxValue, CimType.UInt64), "P", out ulong value));
            Assert.Equal(ulong.MaxValue, value);
        }
        [Fact]
        public void getInt64KeepsTheSign()
        {
            Assert.True(PerfUtility.getInt64(With("-3", CimType.SInt32), "P", out long value));
            Assert.Equal(-3L, value);
        }
        [Fact]
        public void nullValueMissingPropertyAndNullObjectReturnFalse()
        {
            // The property exists but holds null, so "P" checks a null value and "Q" a missing
            // name.
            ManagementObject empty = With(null, CimType.UInt32);
            foreach ((ManagementObject m, string name) in new[] { (empty, "P"), (empty, "Q"), (null, "P") })
            {
                Assert.False(PerfUtility.getUInt32(m, name, out _));
                Assert.False(PerfUtility.getUInt64(m, name, out _));
                Assert.False(PerfUtility.getInt64(m, name, out _));
            }
        }
        [Fact]
        public void refusedTypesReturnFalse()
        {
            ManagementObject text = With("5", CimType.String);
            Assert.False(PerfUtility.getUInt64(text, "P", out _));
            Assert.False(PerfUtility.getInt64(text, "P", out _));
            // getUInt32 refuses each of these types, even though 5 would fit.
            foreach (CimType type in new[] { CimType.String, CimType.SInt64, CimType.UInt64, CimType.Real32, CimType.Real64 })
            {
                Assert.False(PerfUtility.getUInt32(With("5", type), "P", out uint value));
                Assert.Equal(0u, value);
            }
        }
        [Fact]
        public void negativeValuesFailInTheUnsignedReaders()
        {
            Assert.False(PerfUtility.getUInt32(With("-1", CimType.SInt8), "P", out uint value32));
            Assert.Equal(0u, value32);
            Assert.False(PerfUtility.getUInt64(With("-1", CimType.SInt64), "P", out ulong value64));
            Assert.Equal(0ul, value64);
            // Rounding half to even, as halvesRoundToEven asserts, takes -0.5 to 0, which fits an
            // unsigned value, but -0.6 to -1, which does not.
            Assert.False(PerfUtility.getUInt64(With("-0.6", CimType.Real64), "P", out _));
            Assert.True(PerfUtility.getUInt64(With("-0.5", CimType.Real32), "P", out value64));
            Assert.Equal(0ul, value64);
        }
        [Fact]
        public void getInt64RefusesUInt64AboveLongMaxValue()
        {
            // long.MaxValue held as UInt64 is the largest value getInt64 accepts; one more fails
            // and leaves 0.
            Assert.True(PerfUtility.getInt64(With(long.MaxValue, CimType.UInt64), "P", out long value));
            Assert.Equal(long.MaxValue, value);
            Assert.False(PerfUtility.getInt64(With((ulong)long.MaxValue + 1, CimType.UInt64), "P", out value));
            Assert.Equal(0L, value);
        }
        [Fact]
        public void halvesRoundToEven()
        {
            // Each half goes to the nearest even integer: 2.5 to 2, 3.5 to 4, and -2.5 to -2
            // rather than -3.
            Assert.True(PerfUtility.getUInt64(With("2.5", CimType.Real64), "P", out ulong up));
            Assert.Equal(2ul, up);
            Assert.True(PerfUtility.getUInt64(With("3.5", CimType.Real32), "P", out up));
            Assert.Equal(4ul, up);
            Assert.True(PerfUtility.getInt64(With("-2.5", CimType.Real64), "P", out long signed));
            Assert.Equal(-2L, signed);
            Assert.True(PerfUtility.getInt64(With("2.5", CimType.Real32), "P", out signed));
            Assert.Equal(2L, signed);
        }
        [Fact]
        public void nanReturnsFalse()
        {
            // "NaN" converts to float and double in the invariant culture, but has no integer
            // value, so both readers return false.
            Assert.False(PerfUtility.getUInt64(With("NaN", CimType.Real32), "P", out _));
            Assert.False(PerfUtility.getInt64(With("NaN", CimType.Real64), "P", out _));
        }
    }
}
