using System;
using System.Management;
namespace ValteMex.FreeTool.ExchangeMon.ExchangeStats
{
    internal class Program
    {
        /// <summary>
        /// Puts every argument of the form Name:CimType=value on one ManagementObject (an empty
        /// value gives a null property), then reads every argument's name back with the three
        /// readers and prints one line per argument. A bare Name is read but never added.
        /// </summary>
        public static int Main(string[] args)
        {
            ManagementObject m = new ManagementObject();
            foreach (string arg in args)
            {
                int colon = arg.IndexOf(':');
                if (colon < 0)
                {
                    continue;
                }
                string[] typeAndValue = arg.Substring(colon + 1).Split('=', 2);
                string value = typeAndValue.Length == 2 && typeAndValue[1].Length > 0 ? typeAndValue[1] : null;
                try
                {
                    m.Properties.Add(arg.Substring(0, colon), value, Enum.Parse<CimType>(typeAndValue[0], true));
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine($"{arg}: {e.Message}");
                    return 1;
                }
            }
            foreach (string arg in args)
            {
                string name = arg.Split(':')[0];
                bool read32 = PerfUtility.getUInt32(m, name, out uint uint32);
                bool readU64 = PerfUtility.getUInt64(m, name, out ulong uint64);
                bool read64 = PerfUtility.getInt64(m, name, out long int64);
                Console.WriteLine($"{name}: getUInt32 {read32} {uint32}, getUInt64 {readU64} {uint64}, getInt64 {read64} {int64}");
            }
            return 0;
        }
    }
}
