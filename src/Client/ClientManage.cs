/*
 * Keeps one shared list of connected clients, each identified by license key, path and handle,
 * with separate caps for FreeVersion and SharewareVersion entries. Add asks IsPossibleStore for
 * room before storing. A full shareware list frees a slot by evicting its oldest inactive
 * shareware entry, while a full free list refuses. Active switches an entry on or off and stamps
 * its time, and writes shareware records to the file at once. LoadShareUserInformation rebuilds
 * the list from that file.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using FeliCaProxyService.Utils;

namespace FeliCaProxyService.Client
{
    // FreeVersionは繰り返しの20個ほど受け付け・・・こまめに消す
    // SharewareVersionは20個受け付け・・・古いのを消す
    class ClientManage
    {
        /// <summary>
        /// Caps read by IsPossibleStore; the list's initial capacity of 2 * 20 = 40 equals their
        /// sum.
        /// </summary>
        private const int maxFreeVersionClients = 20;
        private const int maxSharedVersionClients = 20;
        /// <summary>
        /// Entries of both versions in insertion order; every lookup is a linear scan.
        /// </summary>
        private ArrayList clientList = new ArrayList(2 * 20);
        private static ClientManage myInstance;
        private SecureFileIO file = new SecureFileIO();
        private int freeVersionCount;
        private int shareVersionCount;

        /// <summary>
        /// Builds the instance on first call and returns the same one after that; after
        /// ReleaseInstance the next call starts again with an empty list.
        /// </summary>
        public static ClientManage GetInstance()
        {
            if (myInstance == null)
            {
                myInstance = new ClientManage();
            }
            return myInstance;
        }

        public static void ReleaseInstance()
        {
            myInstance = null;
        }

        /// <summary>
        /// Returns false when IsPossibleStore finds no room. A shareware client whose key and path
        /// match an inactive entry takes that entry's slot and is forced active whatever the
        /// argument says, so a returning user does not add a second entry. Other shareware clients
        /// are appended with the given flag, and free clients are always appended active.
        /// </summary>
        public bool Add(ClientInfo new_client, bool active)
        {
            if (!IsPossibleStore(new_client.Library_Version))
            {
                return false;
            }

            if (new_client.Library_Version == "SharewareVersion")
            {
                bool isAlreadyRegistered = false;
                int index = 0;
                foreach (ClientInfo client in clientList)
                {
                    if (client.License_key == new_client.License_key &&
                        client.Path == new_client.Path &&
                        client.Active == false)
                    {
                        new_client.Active = true;
                        clientList[index] = new_client;
                        isAlreadyRegistered = true;
                        // Leaving right after writing into the list also ends the enumeration,
                        // which would otherwise throw on its next step.
                        break;
                    }
                    index++;
                }

                if (!isAlreadyRegistered)
                {
                    new_client.Active = active;
                    clientList.Add(new_client);
                }
            }
            else
            {
                new_client.Active = true;
                clientList.Add(new_client);
            }
            return true;
        }

        /// <summary>
        /// Removes only the first entry that matches all three keys. The break is required because
        /// a foreach over an ArrayList throws once the list has been modified.
        /// </summary>
        public void Remove(string license_key, string path, long handle)
        {
            foreach (ClientInfo client in clientList)
            {
                if (client.License_key == license_key && client.Path == path &&
                    client.Handle == handle)
                {
                    clientList.Remove(client);
                    break;
                }
            }
        }

        public ClientInfo Get(string license_key, string path, long handle)
        {
            foreach (ClientInfo client in clientList)
            {
                if (client.License_key == license_key && client.Path == path &&
                    client.Handle == handle)
                {
                    return client;
                }
            }
            return null;
        }

        /// <summary>
        /// Stamps Time as well as the flag; IsPossibleStore uses that time to pick which inactive
        /// shareware entry to evict. Returns false, with no file write, when nothing matches.
        /// </summary>
        public bool Active(string license_key, string path, long handle, bool flag)
        {
            int index = 0;
            foreach (ClientInfo client in clientList)
            {
                if (client.License_key == license_key && client.Path == path &&
                    client.Handle == handle)
                {
                    client.Active = flag;
                    client.Time = DateTime.Now;
                    clientList[index] = client;

                    if (client.Library_Version == "SharewareVersion")
                    {
                        SaveShareUserInformation();
                    }
                    return true;
                }
                index++;
            }
            return false;
        }

        /// <summary>
        /// Recounts both versions on each call. Example: with 20 shareware entries, a new shareware
        /// client triggers a scan for the inactive shareware entry with the earliest Time, which is
        /// removed, and true is returned. If every shareware entry is active, the result is false.
        /// Unknown version strings also give false.
        /// </summary>
        private bool IsPossibleStore(string libraryVersion)
        {
            freeVersionCount = 0;
            shareVersionCount = 0;
            foreach (ClientInfo clientInfo in clientList)
            {
                if (clientInfo.Library_Version == "FreeVersion")
                {
                    freeVersionCount++;
                }
                else if (clientInfo.Library_Version == "SharewareVersion")
                {
                    shareVersionCount++;
                }
            }

            if (libraryVersion == "FreeVersion" && freeVersionCount < maxFreeVersionClients)
            {
                return true;
            }
            else if (libraryVersion == "SharewareVersion" && shareVersionCount < maxSharedVersionClients)
            {
                return true;
            }
            else if (libraryVersion == "SharewareVersion" && shareVersionCount >= maxSharedVersionClients)
            {
                string license_key = "", path = "";
                long handle = 0;

                DateTime dateTime = DateTime.Now;
                foreach (ClientInfo clientInfo in clientList)
                {
                    if (clientInfo.Time < dateTime && clientInfo.Active == false &&
                        clientInfo.Library_Version == "SharewareVersion")
                    {
                        dateTime = clientInfo.Time;
                        license_key = clientInfo.License_key;
                        path = clientInfo.Path;
                        handle = clientInfo.Handle;
                    }
                }

                // Eviction happens only if the scan picked a candidate; otherwise control falls
                // through to the final false.
                if (license_key != "" && path != "")
                {
                    Remove(license_key, path, handle);
                    return true;
                }
            }
            else if (libraryVersion == "FreeVersion" && freeVersionCount >= maxFreeVersionClients)
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Ignores handle and version, so the same license from the same path counts as present
        /// even on a different connection.
        /// </summary>
        public bool IsAlreadyExist(ClientInfo client)
        {
            foreach (ClientInfo c in clientList)
            {
                if (client.License_key == c.License_key &&
                    client.Path == c.Path)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Saves every shareware entry, active or not; free entries are never persisted. With no
        /// shareware entries nothing is written and the old file stays. Exceptions become false.
        /// </summary>
        public bool SaveShareUserInformation()
        {
            try
            {
                string outputInfo = "";
                foreach (ClientInfo clientInfo in clientList)
                {
                    if (clientInfo.Library_Version == "SharewareVersion")
                    {
                        outputInfo += clientInfo.GetString();
                    }
                }

                if (outputInfo != "")
                {
                    file.Save(outputInfo);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Clears the whole list first, free entries included, so clients added before this call
        /// are lost. Each semicolon-separated record that SetString accepts is re-added as inactive
        /// and is subject to the same cap.
        /// </summary>
        public bool LoadShareUserInformation()
        {
            try
            {
                clientList.Clear();
                string line = file.Load();
                if (line == "")
                {
                    return true;
                }

                string[] clientInformations = line.Split(';');
                foreach (string clientInformation in clientInformations)
                {
                    ClientInfo clientInfo = new ClientInfo();
                    if (clientInfo.SetString(clientInformation) == true)
                    {
                        Add(clientInfo, false);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}                
