using System;
using System.Runtime.InteropServices;

namespace SASBridge
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class IOMConnection
    {
        //Global Variables
        private String connstring = "";
        private String machine = "";

        public IOMConnection()
        {
        }

        //IOM Connection string
        public String ConnString
        {
            get { return connstring; }
            set { connstring = value; }
        }

        /// <summary>
        /// Reads the text between the first "=" after "Data Source" and the next ";", in upper
        /// case, or up to the end when it is the last entry. For example "...;Data Source=host1;..."
        /// gives "HOST1". This is compared with
        /// "_LOCAL_" to pick the local write path.
        /// </summary>
        public String Machine
        {
            get
            {
                int pos = connstring.IndexOf("Data Source");
                // If the connection string has no Data Source, the value from the previous call is
                // returned, which starts out empty.
                if (pos >= 0)
                {
                    machine = connstring.Substring(pos);
                    pos = machine.IndexOf("=") + 1;
                    int len = (machine.IndexOf(";") < 0 ? machine.Length : machine.IndexOf(";")) - pos;
                    machine = machine.ToUpper().Substring(pos, len);
                }

                return machine;
            }
        }

    }
}
