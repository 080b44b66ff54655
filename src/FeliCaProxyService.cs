/*
 * Runs as a Windows service that, on start, loads shared user information, then reads a
 * comma-separated TCP port list from an INI file under the all-users profile and starts one
 * background listener thread per port. Listeners are kept in listenerList so OnStop can stop each
 * one and clear the list.
 */
using System;
using System.Collections;
using System.ServiceProcess;
using FeliCaProxyService.Client;
using FeliCaProxyService.Thread;
using FeliCaProxyService.Utils;
using IniFile = FeliCaProxyService.Status.IniFile;

namespace FeliCaProxyService
{
    class FeliCaProxyService : ServiceBase
    {
        private ArrayList listenerList = new ArrayList();

        public FeliCaProxyService()
        {
            ServiceName = "FeliCaProxyService";
        }

        protected override void OnStart(string[] args)
        {
            ClientManage.GetInstance().LoadShareUserInformation();

            string path = Environment.ExpandEnvironmentVariables("%ALLUSERSPROFILE%")
                + IniFile.Const.AllUsersProfilePath + IniFile.Const.FileName;
            string ports = IniAccess.GetString(IniFile.Const.Section, IniFile.Const.TcpPortKey, IniFile.Const.DefaultTcpPorts, path);
            // Each entry is trimmed before uint.Parse, so "80, 8080" yields ports 80 and 8080; an
            // empty entry throws and leaves later ports unstarted.
            foreach (string port in ports.Split(','))
            {
                MainListenerThread listener = new MainListenerThread();
                listener.PortNumber = uint.Parse(port.Trim());
                System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ThreadStart(listener.Run));
                thread.IsBackground = true;
                thread.Start();
                listenerList.Add(listener);
            }
        }

        protected override void OnStop()
        {
            foreach (MainListenerThread listener in listenerList)
            {
                listener.Stop();
            }
            listenerList.Clear();
        }
    }
}
