/// <summary>
/// Gives the one server of the kind Settings.ServerType names.
/// </summary>
public static class ServerFactory
{
        static IO_Server s_server;

        public static IO_Server GetServer()
        {
                if(s_server == null)
                {
                        switch(Settings.ServerType)
                        {
                        case ServerType.ST_VIRTUAL:
                                s_server = new VirtualServer();
                                break;
                        }
                }
                return s_server;
        }
}
