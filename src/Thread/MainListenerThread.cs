using System;
using System.Net;
using System.Net.Sockets;
using System.Collections;
using System.Threading;
using System.Security;
using System.Xml.Serialization;
using System.Security.Permissions;
using System.CodeDom;
using FeliCaProxyService.Utils;
using FeliCaProxyService.Xml;
using FeliCaProxyService.Access;
using FeliCaProxyService.Access.SDKforFeliCa;
using FeliCaProxyService.Control;

namespace FeliCaProxyService.Thread
{
    class MainListenerThread : ListenerThreadBase
    {
        private uint portNumber; //受け入れるポート番号                	
        public uint PortNumber
        {
            get { return portNumber; }
            set { portNumber = value; }
        }

        private System.Net.Sockets.TcpListener myListener = null;
        
        override public void RunJob()
        {
            try
            {
                // 情報公開によるセキュリティホールの可能性を排除
                SocketPermission sp = new SocketPermission(PermissionState.None);
                sp.AddPermission(NetworkAccess.Accept,TransportType.Tcp,"127.0.0.1", (int)portNumber);

                // ローカルホストだけを受け入れる。外部PCのリモート通信を制限する。
                System.Net.IPAddress ipRequest = System.Net.IPAddress.Parse("127.0.0.1");

                // Binding to the loopback address means only connections from the same machine
                // reach this listener.
                myListener = new TcpListener(ipRequest, (int)portNumber);
                myListener.Start();
                
                // AcceptTcpClient blocks, so ExitFlag is checked only after a connection arrives;
                // when Stop ends the listener the blocked call throws, and the catch below ends
                // RunJob.
                while (ExitFlag == false)
                {
                    // Clientからの接続要求を受け付けるのを開始する  
                    TcpClient clientAccepted = myListener.AcceptTcpClient();

                    Console.WriteLine(string.Format("---------Client connected Port({0})------------", portNumber));
                    

                    // マルチスレッド化を行わないと、コマンドが受け付けられないので
                    //スレッドをここにつくり起動する。それを管理するListに追加しておく
                    CommandProxy commandProxy = new CommandProxy(clientAccepted, PortNumber);

                    // The handler is attached before Start so a proxy that ends quickly still
                    // triggers pruning.
                    commandProxy.Terminate += new ListenerThreadManageBase.OnTerminate(commandProxy_Terminate);
                    commandProxy.Start();

                    // 死んでるスレッドを消して
                    ChildThreadCheck();

                    myCommandProxyList.Add(commandProxy);
                }
            }
            catch (System.Exception eSystemException)
            {
                Console.WriteLine("MainListenerThread : RunJon() " + eSystemException.Message);
            }
        }

        private void commandProxy_Terminate(object sender, EventArgs e)
        {
            ChildThreadCheck();
        }


        override public void Stop()
        {
            Console.WriteLine(string.Format("強制終了 CommandProxy 数: {0}",myCommandProxyList.Count));
            // Iterates over a copy because Terminate handlers may remove entries from the list
            // while proxies are stopping.
            foreach (CommandProxy commandProxy in myCommandProxyList.ToArray())
            {
                try
                {
                    commandProxy.Stop();
                }
                catch (System.Exception eSystemException)
                {
                    Console.WriteLine("MainListenerThread : " + eSystemException.Message);
                }
            }

            //LISTENを終了させる
            if (myListener != null)
            {
                myListener.Stop();
            }
            AsyncPollingThread.GetInstance().Stop(); //非同期ポーリングを停止
            AsyncPollingThread.ReleaseInstance();
            base.Stop();
        }

        /// <summary>
        /// Synchronized wrapper because the list is used by RunJob and by Terminate handlers.
        /// </summary>
        private ArrayList myCommandProxyList = ArrayList.Synchronized(new ArrayList());

        /// <summary>
        /// 子スレッドが不要になった場合にそれを消し込む ArrayList
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void ChildThreadCheck()
        {
            // After a removal the index steps back so the element shifted into slot i is not
            // skipped.
            for (int i = 0; i < myCommandProxyList.Count; i++)
            {
                CommandProxy commandProxy = (CommandProxy )myCommandProxyList[i];
                if (commandProxy != null&& commandProxy.IsExistThread() == false)
                {
                    myCommandProxyList.Remove(commandProxy);
                    i--;
                }
            }

            // The API instance is released only when no proxies remain and no auto-polling thread
            // exists; an exception from the release is ignored.
            if (myCommandProxyList.Count == 0 && AsyncPollingThread.GetInstance().IsExistAutoPollingThread() == false)
            {
                try
                {
                    FeliCaApi.ReleaseInstance();
                }
                catch (FeliCaProxyServiceException)
                {
                }

            }
        }
    }
}
