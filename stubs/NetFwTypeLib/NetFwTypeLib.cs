// Stand-in for NetFwTypeLib, the Windows Firewall COM type library: only the three enums the code passes on
// (values as the Windows SDK documents them).
namespace NetFwTypeLib
{
    public enum NET_FW_SCOPE_ { NET_FW_SCOPE_ALL = 0 }

    public enum NET_FW_IP_PROTOCOL_ { NET_FW_IP_PROTOCOL_TCP = 6 }

    public enum NET_FW_IP_VERSION_ { NET_FW_IP_VERSION_ANY = 2 }
}
