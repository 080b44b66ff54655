/*
 * Base for per-connection controllers; it holds the owner name, socket handle, last request XML
 * and an access-error flag.
 */
using System;
using System.Net.Sockets;

namespace FeliCaProxyService.Control 
{
    internal class ControlBase : IDisposable
    {
        private string owner = "";                  //利用者名
        private long socketHandle;                  //ソケットハンドル
        public string xmlRequestString = "";        // Command記録

        public bool accessError = false;

        public String Owner
        {
            set{ owner = value; }
            get{ return owner; }
        }

        public long SocketHandle
        {
            set { socketHandle = value; }
            get { return this.socketHandle; }
        }

        public bool AccessError
        {
            set { accessError = value; }
            get { return accessError; }
        }

        /// <summary>
        /// Subclasses must override this, because the base version throws and disposing an object
        /// that does not override it fails.
        /// </summary>
        public virtual void Dispose(){
            throw new Exception("ControlBase : Dispose function isn't override");
        }

        /// <summary>
        /// This explicit interface implementation forwards to the virtual method, so a using block
        /// reaches the subclass override.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.Dispose();
        }
    }
}
