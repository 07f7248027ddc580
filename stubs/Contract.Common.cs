// Stand-in for the host application: only the members that the control uses.
using System;

namespace Contract.Common
{
    public class Device
    {
        public int Product_ID { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public int Vendor_ID { get; set; }
        public IntPtr Handle { get; set; }
    }
}
