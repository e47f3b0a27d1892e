// Stand-in for NandCommands, the commands sent to the diagnostic access point's daemon. The access point is a
// device and none answers here, so every query fails and leaves its out-values as they were.
namespace MiriLor
{
    public class NandCommands
    {
        public bool nand_immid_server_is_running(string strIpAddress)
        {
            return false;
        }

        public bool nand_wlan_is_up(string strIpAddress, string strInterface)
        {
            return false;
        }

        public bool nand_machine_type(ref string strMachineType)
        {
            return false;
        }

        public bool nand_macaddr(ref string strMacAddr)
        {
            return false;
        }

        public bool nand_is_valid_image()
        {
            return false;
        }

        public bool nand_set_maxtxbitspersec()
        {
            return false;
        }

        public bool nand_query_nanversion(ref string strVersion)
        {
            return false;
        }

        public bool nand_getchannel(string strInterface, ref int iChannel)
        {
            return false;
        }
    }
}
